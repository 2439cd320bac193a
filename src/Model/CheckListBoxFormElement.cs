/*
 * Wraps a DevExpress ListBoxEdit, styled as a checked list, for picking several items. Reading
 * FrameworkElement applies the items, the display and value member names, the current selection
 * and an optional width to the editor. The EditValueChanged handler added in the constructor
 * writes the editor's value back into SelectedItems.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using DevexpressGenericDialogs.Interface;
using DevExpress.Xpf.Editors;

namespace DevexpressGenericDialogs.Model
{
    public class CheckListBoxFormElement : IDialogFormElement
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
                ListBoxEdit.ItemsSource = ItemSource;
                ListBoxEdit.DisplayMember = DisplayMember;
                ListBoxEdit.ValueMember = ValueMember;
                ListBoxEdit.EditValue = SelectedItems;
                // A new CheckedListBoxEditStyleSettings is set on every read, and it turns the
                // plain list into check boxes.
                ListBoxEdit.StyleSettings = new CheckedListBoxEditStyleSettings();

                // Without ElementWidth the editor keeps the width it already has.
                if (ElementWidth.HasValue)
                    ListBoxEdit.Width = ElementWidth.Value;

                _frameworkElement = ListBoxEdit;
                return _frameworkElement;
            }
        }

        public void Focus()
        {
            ListBoxEdit?.Focus();
        }

        public bool IsFlowBreak { get; set; } = false;
        public List<object> ItemSource { get; set; }
        public List<object> SelectedItems { get; set; }
        public string DisplayMember { get; set; }
        public string ValueMember { get; set; }
        public ListBoxEdit ListBoxEdit { get; set; }

        public CheckListBoxFormElement()
        {
            ListBoxEdit = new ListBoxEdit();
            // The as-cast gives null when the new value is not a List<object>, so SelectedItems
            // becomes null instead of the call throwing.
            ListBoxEdit.EditValueChanged += (sender, args) => { SelectedItems = args.NewValue as List<object>; };
        }
    }
}
