/*
 * Wraps a DevExpress ListBoxEdit, styled as a radio group, for choosing one item. Reading
 * FrameworkElement copies the items, the member names and SelectedItem into the editor, sets its
 * alignment and optional width, and applies radio style settings. The EditValueChanged handler
 * added in the constructor stores each new edit value in SelectedItem.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using DevexpressGenericDialogs.Interface;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Editors.Settings;

namespace DevexpressGenericDialogs.Model
{
    public class RadioGroupFormElement : IDialogFormElement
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
                ListBoxEdit.EditValue = SelectedItem;
                ListBoxEdit.HorizontalAlignment = HorizontalAlignment.Stretch;
                ListBoxEdit.VerticalAlignment = VerticalAlignment.Center;
                ListBoxEdit.VerticalContentAlignment = VerticalAlignment.Center;
                // A new RadioListBoxEditStyleSettings is assigned on each read. This style, not
                // the editor type, shows the list as single-choice radio buttons.
                ListBoxEdit.StyleSettings = new RadioListBoxEditStyleSettings();
                // Without ElementWidth the stretch alignment set above decides the width.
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
        public object SelectedItem { get; set; }
        public string DisplayMember { get; set; }
        public string ValueMember { get; set; }
        /// <summary>
        /// The editor is created once in the constructor and cannot be replaced from outside, so
        /// its handler stays attached.
        /// </summary>
        public ListBoxEdit ListBoxEdit { get; private set; }

        public RadioGroupFormElement()
        {
            ListBoxEdit = new ListBoxEdit();
            // No cast is made, so any value the editor reports, including null, is stored as is.
            ListBoxEdit.EditValueChanged += (sender, args) => { SelectedItem = args.NewValue; };
        }
    }
}
