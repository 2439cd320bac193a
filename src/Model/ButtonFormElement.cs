/*
 * Wraps a DevExpress SimpleButton as a dialog form element. The constructor creates the button and
 * hooks its Click to the ButtonClick delegate. The delegate is read at click time, so it can be
 * assigned or replaced after construction. Reading FrameworkElement copies ButtonText into the
 * button's content and returns ButtonEdit.
 */
using System;
using System.Windows;
using DevexpressGenericDialogs.Interface;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Editors;


namespace DevexpressGenericDialogs.Model
{
    public class ButtonFormElement : IDialogFormElement
    {
        private FrameworkElement _frameworkElement;
        /// <summary>
        /// Set once to a new Guid in the constructor; it has no setter.
        /// </summary>
        public Guid ElementId { get; }
        public string ElementName { get; set; }
        public string ElementDescription { get; set; }
        public string ElementHint { get; set; }
        public int? ElementWidth { get; set; }

        public bool IsFlowBreak { get; set; } = false;
        public string ButtonText { get; set; }
        /// <summary>
        /// Only the button made in the constructor has the Click hook, so a button assigned here
        /// later does not call ButtonClick.
        /// </summary>
        public SimpleButton ButtonEdit { get; set; }
        public ButtonClickDelegate ButtonClick { get; set; }

        public FrameworkElement FrameworkElement
        {
            get
            {
                ButtonEdit.Content = this.ButtonText;
                _frameworkElement = ButtonEdit;
                return _frameworkElement;
            }
        }

        public void Focus()
        {
            ButtonEdit.Focus();
        }

        public delegate void ButtonClickDelegate();

        public ButtonFormElement()
        {
            ElementId = Guid.NewGuid();
            ButtonEdit = new SimpleButton();
            // A click with no delegate assigned does nothing.
            ButtonEdit.Click += (sender, args) => { ButtonClick?.Invoke(); };
        }
    }
}
