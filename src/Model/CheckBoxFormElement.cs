/*
 * Wraps a DevExpress CheckEdit as a form element whose Checked property mirrors the editor.
 * Reading FrameworkElement pushes Checked into the editor. The EditValueChanged handler added in
 * the constructor writes the user's changes back.
 */
using System;
using System.Windows;
using DevexpressGenericDialogs.Interface;
using DevExpress.Xpf.Editors;

namespace DevexpressGenericDialogs.Model
{
    public class CheckBoxFormElement : IDialogFormElement
    {
        private FrameworkElement _frameworkElement;
        public Guid ElementId { get; set; }
        public string ElementName { get; set; }
        public string ElementDescription { get; set; }
        public string ElementHint { get; set; }
        public int? ElementWidth { get; set; }

        public FrameworkElement FrameworkElement
        {
            get
            {
                // Null and false both give an unchecked box; for example, Checked null sets
                // IsChecked false.
                CheckEdit.IsChecked = Checked == true;
                CheckEdit.HorizontalAlignment = HorizontalAlignment.Left;
                _frameworkElement = CheckEdit;
                return _frameworkElement;
            }
        }

        public void Focus()
        {
            CheckEdit?.Focus();
        }

        public bool IsFlowBreak { get; set; } = false;
        public CheckEdit CheckEdit { get; private set; }
        public bool? Checked { get; set; } = null;

        public CheckBoxFormElement()
        {
            CheckEdit = new CheckEdit();

            // Any new value other than true, including null, is stored as false, so Checked is
            // never null after an edit.
            CheckEdit.EditValueChanged += (sender, args) => { Checked = (bool?) args.NewValue == true; };
        }
    }
}
