/*
 * A placeholder form element with no control. FrameworkElement returns null, Focus does nothing,
 * and ElementId has no setter and is never assigned.
 */
using System;
using System.Windows;
using DevexpressGenericDialogs.Interface;

namespace DevexpressGenericDialogs.Model
{
    public class EmptyFormElement : IDialogFormElement
    {
        public Guid ElementId { get; }
        public string ElementName { get; set; }
        public string ElementDescription { get; set; }
        public string ElementHint { get; set; }
        public int? ElementWidth { get; set; }
        public bool IsFlowBreak { get; set; } = false;

        public FrameworkElement FrameworkElement
        {
            get
            {
                return null;
            }
        }

        public void Focus()
        {
        }
    }
}
