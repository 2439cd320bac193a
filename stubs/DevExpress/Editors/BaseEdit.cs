// Stand-in for DevExpress WPF 20.2 (DevExpress.Xpf.Editors and DevExpress.Xpf.Editors.Settings): the
// editors' shared base, their style settings and the list that the list editors show.
using System;
using System.Collections;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using DevExpress.Xpf.Editors.Settings;

namespace DevExpress.Xpf.Editors.Settings
{
    /// <summary>
    /// Base of the style settings that choose how an editor shows its value.
    /// </summary>
    public abstract class BaseEditStyleSettings
    {
    }
}

namespace DevExpress.Xpf.Editors
{
    public class CheckedListBoxEditStyleSettings : BaseEditStyleSettings
    {
    }

    public class RadioListBoxEditStyleSettings : BaseEditStyleSettings
    {
    }

    public class CheckedComboBoxStyleSettings : BaseEditStyleSettings
    {
    }

    public class DateEditCalendarStyleSettings : BaseEditStyleSettings
    {
    }

    public class DateEditPickerStyleSettings : BaseEditStyleSettings
    {
    }

    public enum EditorPlacement { None, EditBox }

    public delegate void EditValueChangedEventHandler(object sender, EditValueChangedEventArgs e);

    public class EditValueChangedEventArgs : EventArgs
    {
        public EditValueChangedEventArgs(object oldValue, object newValue)
        {
            OldValue = oldValue;
            NewValue = newValue;
        }

        public object OldValue { get; }

        public object NewValue { get; }
    }

    /// <summary>
    /// Holds EditValue, keeps the control that shows it in step and raises EditValueChanged when it
    /// changes, by code or by the user. NullText is shown over the control while the value is empty.
    /// The keyboard focus that the editor itself receives goes on to the control inside it.
    /// </summary>
    public abstract class BaseEdit : ContentControl
    {
        private readonly TextBlock nullTextBlock = new() { Foreground = Brushes.Gray, IsHitTestVisible = false, Margin = new Thickness(4, 0, 0, 0), VerticalAlignment = VerticalAlignment.Center };
        private object editValue;
        private BaseEditStyleSettings styleSettings;
        private bool syncing;

        public event EditValueChangedEventHandler EditValueChanged;

        public object EditValue
        {
            get => editValue;
            set
            {
                if (Equals(editValue, value))
                {
                    return;
                }
                object oldValue = editValue;
                editValue = value;
                Refresh();
                EditValueChanged?.Invoke(this, new EditValueChangedEventArgs(oldValue, value));
            }
        }

        public string NullText
        {
            get => nullTextBlock.Text;
            set => nullTextBlock.Text = value;
        }

        public BaseEditStyleSettings StyleSettings
        {
            get => styleSettings;
            set
            {
                styleSettings = value;
                OnStyleSettingsChanged();
            }
        }

        protected BaseEdit()
        {
            // Tab goes straight to the control inside, so Shift+Tab is not sent back into it.
            IsTabStop = false;
        }

        protected override void OnGotKeyboardFocus(KeyboardFocusChangedEventArgs e)
        {
            base.OnGotKeyboardFocus(e);
            if (e.OriginalSource == this)
            {
                MoveFocus(new TraversalRequest(FocusNavigationDirection.First));
            }
        }

        protected void SetEditor(UIElement editor)
        {
            Content = new Grid { Children = { editor, nullTextBlock } };
        }

        /// <summary>
        /// Puts EditValue into the control.
        /// </summary>
        protected abstract void ShowValue();

        protected virtual void OnStyleSettingsChanged()
        {
            Refresh();
        }

        /// <summary>
        /// Runs an update of the control or of the value, unless one is running: what the control
        /// reports while the value is being shown does not come back as a new value.
        /// </summary>
        protected void Sync(Action update)
        {
            if (syncing)
            {
                return;
            }
            syncing = true;
            try
            {
                update();
            }
            finally
            {
                syncing = false;
            }
        }

        protected void Refresh()
        {
            Sync(ShowValue);
            nullTextBlock.Visibility = editValue == null || editValue as string == "" || editValue is ICollection { Count: 0 } ? Visibility.Visible : Visibility.Collapsed;
        }

        /// <summary>
        /// Takes a value the user entered in the control.
        /// </summary>
        protected void SetEditValueFromControl(object value)
        {
            Sync(() => EditValue = value);
        }
    }

    /// <summary>
    /// The list of ListBoxEdit and of ComboBoxEdit's drop-down: maps its selection to an edit value
    /// (an item's ValueMember value, or a List of them when several can be chosen) and back.
    /// </summary>
    internal class EditorList : ListBox
    {
        private string displayMember;
        private Type toggleType;

        public EditorList()
        {
            SelectionChanged += (_, _) =>
            {
                Chosen.Clear();
                foreach (object item in SelectedItems)
                {
                    Chosen.Add(item);
                }
            };
            Restyle(null, SelectionMode.Single);
        }

        public ObservableCollection<object> Chosen { get; } = new();

        public string DisplayMember
        {
            get => displayMember;
            set
            {
                displayMember = value;
                Restyle(toggleType, SelectionMode);
            }
        }

        public string ValueMember { get; set; }

        public bool Multiple => SelectionMode != SelectionMode.Single;

        public object SelectionValue => Multiple ? SelectedItems.Cast<object>().Select(ValueOf).ToList() : SelectedItem == null ? null : ValueOf(SelectedItem);

        public object ValueOf(object item) => Member(item, ValueMember);

        public string TextOf(object item) => Convert.ToString(Member(item, DisplayMember));

        /// <summary>
        /// Shows each item through its DisplayMember, as a radio button or check box bound to its
        /// selection when toggleType names one.
        /// </summary>
        public void Restyle(Type toggle, SelectionMode mode)
        {
            toggleType = toggle;
            SelectionMode = mode;
            FrameworkElementFactory item = new(toggle ?? typeof(ContentControl));
            item.SetBinding(ContentControl.ContentProperty, new Binding(string.IsNullOrEmpty(displayMember) ? "." : displayMember));
            if (toggle != null)
            {
                item.SetBinding(ToggleButton.IsCheckedProperty, new Binding(nameof(ListBoxItem.IsSelected))
                {
                    RelativeSource = new RelativeSource(RelativeSourceMode.FindAncestor, typeof(ListBoxItem), 1),
                    Mode = BindingMode.TwoWay
                });
            }
            ItemTemplate = new DataTemplate { VisualTree = item };
        }

        public void Select(object editValue)
        {
            if (!Multiple)
            {
                SelectedItem = Items.Cast<object>().FirstOrDefault(item => Equals(ValueOf(item), editValue));
                return;
            }
            var values = (editValue as IEnumerable)?.Cast<object>().ToList();
            SelectedItems.Clear();
            foreach (object item in Items)
            {
                if (values != null && values.Contains(ValueOf(item)))
                {
                    SelectedItems.Add(item);
                }
            }
        }

        private static object Member(object item, string member)
        {
            return string.IsNullOrEmpty(member) || item == null ? item : item.GetType().GetProperty(member)?.GetValue(item);
        }
    }
}
