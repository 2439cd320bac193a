/*
 * Wraps a DevExpress ComboBoxEdit as a single-choice dropdown form element. Reading
 * FrameworkElement copies the items, the member names and SelectedItem into the editor, then sets
 * its alignment and clear button. The EditValueChanged handler added in the constructor stores
 * each new edit value in SelectedItem without any cast. So SelectedItem holds whatever the editor
 * reports.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using DevexpressGenericDialogs.Interface;
using DevExpress.Xpf.Editors;

namespace DevexpressGenericDialogs.Model
{
    public class ComboboxFormElement : IDialogFormElement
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
                ComboBoxEdit.ItemsSource = ItemSource;
                ComboBoxEdit.DisplayMember = DisplayMember;
                ComboBoxEdit.ValueMember = ValueMember;
                ComboBoxEdit.EditValue = SelectedItem;
                // The text cannot be typed, so the user can only pick from ItemSource.
                ComboBoxEdit.IsTextEditable = false;
                ComboBoxEdit.HorizontalAlignment = HorizontalAlignment.Stretch;
                ComboBoxEdit.VerticalAlignment = VerticalAlignment.Center;
                ComboBoxEdit.VerticalContentAlignment = VerticalAlignment.Center;
                // The clear button appears in the edit box only when EnableClearValue is true.
                // With the default of false, no clear button is shown.
                ComboBoxEdit.NullValueButtonPlacement = this.EnableClearValue ? EditorPlacement.EditBox : EditorPlacement.None;


                // Without ElementWidth the stretch alignment set above decides the width.
                if (ElementWidth.HasValue)
                    ComboBoxEdit.Width = ElementWidth.Value;

                _frameworkElement = ComboBoxEdit;
                return _frameworkElement;
            }
        }

        public void Focus()
        {
            ComboBoxEdit?.Focus();
        }

        public bool IsFlowBreak { get; set; } = false;
        public bool EnableClearValue { get; set; } = false;
        public List<object> ItemSource { get; set; }
        public object SelectedItem { get; set; }
        public string DisplayMember { get; set; }
        public string ValueMember { get; set; }
        public ComboBoxEdit ComboBoxEdit { get; set; }

        public ComboboxFormElement()
        {
            ComboBoxEdit = new ComboBoxEdit();
            // The value is stored as is, so a null new value clears SelectedItem.
            ComboBoxEdit.EditValueChanged += (sender, args) => { SelectedItem = args.NewValue; };
        }
    }
}
