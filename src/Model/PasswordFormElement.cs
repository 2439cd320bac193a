/*
 * Wraps a DevExpress PasswordBoxEdit as a form element whose Password property mirrors the editor.
 * Reading FrameworkElement copies Password into the editor and sets its alignment and optional
 * width. The EditValueChanged handler added in the constructor copies each new value back.
 */
using System;
using System.Windows;
using DevexpressGenericDialogs.Interface;
using DevExpress.Xpf.Editors;

namespace DevexpressGenericDialogs.Model
{
    public class PasswordFormElement : IDialogFormElement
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
                PasswordBoxEdit.Password = Password;
                PasswordBoxEdit.HorizontalAlignment = HorizontalAlignment.Stretch;
                PasswordBoxEdit.VerticalAlignment = VerticalAlignment.Center;
                PasswordBoxEdit.VerticalContentAlignment = VerticalAlignment.Center;
                // Width is set only when ElementWidth has a value; otherwise the stretch alignment
                // above decides it.
                if (ElementWidth.HasValue)
                    PasswordBoxEdit.Width = ElementWidth.Value;
                _frameworkElement = PasswordBoxEdit;
                return _frameworkElement;
            }
        }

        public void Focus()
        {
            PasswordBoxEdit?.Focus();
        }

        public bool IsFlowBreak { get; set; } = false;
        public string Password { get; set; }
        /// <summary>
        /// The editor is created once in the constructor and cannot be replaced from outside, so
        /// its handler stays attached.
        /// </summary>
        public PasswordBoxEdit PasswordBoxEdit { get; private set; }

        public PasswordFormElement()
        {
            PasswordBoxEdit = new PasswordBoxEdit();
            // The as-cast stores null when the new value is not a string.
            PasswordBoxEdit.EditValueChanged += (sender, args) => { this.Password = args.NewValue as string; };
        }
    }
}
