// Stand-in for DevExpress WPF 20.2 (DevExpress.Xpf.Editors): the list and check box editors.
using System.Collections;
using System.Collections.ObjectModel;
using System.Windows.Controls;

namespace DevExpress.Xpf.Editors
{
    /// <summary>
    /// Shows ItemsSource as a list. With RadioListBoxEditStyleSettings one item is chosen and
    /// EditValue is it, or its ValueMember value; with CheckedListBoxEditStyleSettings EditValue is a
    /// List of the checked ones, and setting it checks them.
    /// </summary>
    public class ListBoxEdit : BaseEdit
    {
        private readonly EditorList list = new();

        public ListBoxEdit()
        {
            list.SelectionChanged += (_, _) => SetEditValueFromControl(list.SelectionValue);
            SetEditor(list);
        }

        public IEnumerable ItemsSource
        {
            get => list.ItemsSource;
            set
            {
                list.ItemsSource = value;
                Refresh();
            }
        }

        public string DisplayMember
        {
            get => list.DisplayMember;
            set => list.DisplayMember = value;
        }

        public string ValueMember
        {
            get => list.ValueMember;
            set
            {
                list.ValueMember = value;
                Refresh();
            }
        }

        public ObservableCollection<object> SelectedItems => list.Chosen;

        protected override void OnStyleSettingsChanged()
        {
            if (StyleSettings is CheckedListBoxEditStyleSettings)
            {
                list.Restyle(typeof(CheckBox), SelectionMode.Multiple);
            }
            else
            {
                list.Restyle(StyleSettings is RadioListBoxEditStyleSettings ? typeof(RadioButton) : null, SelectionMode.Single);
            }
            base.OnStyleSettingsChanged();
        }

        protected override void ShowValue()
        {
            list.Select(EditValue);
        }
    }

    /// <summary>
    /// A check box; EditValue is the same value as IsChecked.
    /// </summary>
    public class CheckEdit : BaseEdit
    {
        private readonly CheckBox checkBox = new() { VerticalAlignment = System.Windows.VerticalAlignment.Center };

        public CheckEdit()
        {
            checkBox.Click += (_, _) => SetEditValueFromControl(checkBox.IsChecked);
            SetEditor(checkBox);
        }

        public bool? IsChecked
        {
            get => EditValue as bool?;
            set => EditValue = value;
        }

        protected override void ShowValue()
        {
            checkBox.IsChecked = EditValue as bool?;
        }
    }
}
