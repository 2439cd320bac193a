// Stand-in for DevExpress WPF 20.2 (DevExpress.Xpf.Editors): the text editors, from the plain text box
// to those with buttons, a drop-down list or a calendar beside the text.
using System;
using System.Collections;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;

namespace DevExpress.Xpf.Editors
{
    /// <summary>
    /// A text box whose EditValue is the text; the derived editors format their value into the text
    /// and parse typed text back.
    /// </summary>
    public class TextEdit : BaseEdit
    {
        private protected readonly TextBox textBox = new();
        private protected readonly StackPanel buttonPanel = new() { Orientation = Orientation.Horizontal };
        private string mask;
        private bool maskUseAsDisplayFormat;

        public TextEdit()
        {
            DockPanel.SetDock(buttonPanel, Dock.Right);
            textBox.SetBinding(VerticalContentAlignmentProperty, new Binding(nameof(VerticalContentAlignment)) { Source = this });
            textBox.TextChanged += (_, _) => SetEditValueFromControl(ParseText(textBox.Text));
            SetEditor(new DockPanel { Children = { buttonPanel, textBox } });
        }

        public string Text
        {
            get => textBox.Text;
            set => textBox.Text = value;
        }

        public bool AcceptsReturn
        {
            get => textBox.AcceptsReturn;
            set => textBox.AcceptsReturn = value;
        }

        /// <summary>
        /// The format the value is shown in (a .NET date format for DateEdit) while
        /// MaskUseAsDisplayFormat is set.
        /// </summary>
        public string Mask
        {
            get => mask;
            set
            {
                mask = value;
                Refresh();
            }
        }

        public bool MaskUseAsDisplayFormat
        {
            get => maskUseAsDisplayFormat;
            set
            {
                maskUseAsDisplayFormat = value;
                Refresh();
            }
        }

        protected override void ShowValue()
        {
            textBox.Text = FormatValue(EditValue);
        }

        protected virtual string FormatValue(object value) => Convert.ToString(value);

        protected virtual object ParseText(string text) => text;
    }

    public enum GlyphKind { None, Search }

    /// <summary>
    /// A button shown beside a ButtonEdit's text.
    /// </summary>
    public class ButtonInfo
    {
        public GlyphKind GlyphKind { get; set; }

        public event RoutedEventHandler Click;

        internal void RaiseClick(object sender, RoutedEventArgs e) => Click?.Invoke(sender, e);
    }

    public class ButtonInfoCollection : Collection<ButtonInfo>
    {
    }

    /// <summary>
    /// A text editor with Buttons beside the text. Its derived editors add their default button
    /// (drop-down, calendar) unless AllowDefaultButton is false.
    /// </summary>
    public class ButtonEdit : TextEdit
    {
        private bool? allowDefaultButton;
        private ButtonInfoCollection buttons = new();

        public ButtonEdit()
        {
            ShowButtons();
        }

        public bool? IsTextEditable
        {
            get => !textBox.IsReadOnly;
            set => textBox.IsReadOnly = value == false;
        }

        public bool? AllowDefaultButton
        {
            get => allowDefaultButton;
            set
            {
                allowDefaultButton = value;
                ShowButtons();
            }
        }

        public ButtonInfoCollection Buttons
        {
            get => buttons;
            set
            {
                buttons = value;
                ShowButtons();
            }
        }

        protected override void OnStyleSettingsChanged()
        {
            ShowButtons();
            base.OnStyleSettingsChanged();
        }

        protected virtual void AddButtons()
        {
            foreach (ButtonInfo info in Buttons)
            {
                AddButton(info.GlyphKind == GlyphKind.Search ? "\U0001F50D" : "...", info.RaiseClick);
            }
        }

        protected void AddButton(string content, RoutedEventHandler click)
        {
            Button button = new() { Content = content, MinWidth = 22 };
            button.Click += click;
            buttonPanel.Children.Add(button);
        }

        private void ShowButtons()
        {
            buttonPanel.Children.Clear();
            AddButtons();
        }
    }

    /// <summary>
    /// Chooses from ItemsSource in a drop-down list. EditValue is the chosen item, or its ValueMember
    /// value; with CheckedComboBoxStyleSettings it is a List of the checked ones, which SelectedItems
    /// holds as items.
    /// </summary>
    public class ComboBoxEdit : ButtonEdit
    {
        private readonly EditorList list = new() { MaxHeight = 300 };
        private readonly Popup popup;
        private EditorPlacement nullValueButtonPlacement;

        public ComboBoxEdit()
        {
            popup = new Popup { Child = list, PlacementTarget = this, StaysOpen = false };
            list.SelectionChanged += (_, _) =>
            {
                SetEditValueFromControl(list.SelectionValue);
                Sync(base.ShowValue);
                if (!list.Multiple)
                {
                    popup.IsOpen = false;
                }
            };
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
            set
            {
                list.DisplayMember = value;
                Refresh();
            }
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

        public EditorPlacement NullValueButtonPlacement
        {
            get => nullValueButtonPlacement;
            set
            {
                nullValueButtonPlacement = value;
                OnStyleSettingsChanged();
            }
        }

        protected override void OnStyleSettingsChanged()
        {
            bool multiple = StyleSettings is CheckedComboBoxStyleSettings;
            list.Restyle(multiple ? typeof(CheckBox) : null, multiple ? SelectionMode.Multiple : SelectionMode.Single);
            base.OnStyleSettingsChanged();
        }

        protected override void AddButtons()
        {
            base.AddButtons();
            if (NullValueButtonPlacement == EditorPlacement.EditBox)
            {
                AddButton("\u2715", (_, _) => EditValue = null);
            }
            if (AllowDefaultButton != false)
            {
                AddButton("\u25BE", (_, _) =>
                {
                    popup.MinWidth = ActualWidth;
                    popup.IsOpen = true;
                });
            }
        }

        protected override void ShowValue()
        {
            list.Select(EditValue);
            base.ShowValue();
        }

        protected override string FormatValue(object value) => string.Join(", ", list.SelectedItems.Cast<object>().Select(list.TextOf));

        protected override object ParseText(string text)
        {
            object item = list.Items.Cast<object>().FirstOrDefault(x => list.TextOf(x) == text);
            return item != null ? list.ValueOf(item) : EditValue;
        }
    }

    /// <summary>
    /// EditValue is a DateTime, or null while empty, shown in the Mask's .NET date format. The
    /// calendar style picks the day from a calendar; the picker style edits the time as text.
    /// </summary>
    public class DateEdit : ButtonEdit
    {
        private readonly Calendar calendar = new();
        private readonly Popup popup;

        public DateEdit()
        {
            popup = new Popup { Child = calendar, PlacementTarget = this, StaysOpen = false };
            calendar.SelectedDatesChanged += (_, _) =>
            {
                if (popup.IsOpen && calendar.SelectedDate is DateTime day)
                {
                    EditValue = day.Date + ((EditValue as DateTime?)?.TimeOfDay ?? TimeSpan.Zero);
                    popup.IsOpen = false;
                }
            };
        }

        public DateTime DateTime
        {
            get => EditValue as DateTime? ?? DateTime.MinValue;
            set => EditValue = value;
        }

        protected override void AddButtons()
        {
            base.AddButtons();
            if (AllowDefaultButton != false && StyleSettings is not DateEditPickerStyleSettings)
            {
                AddButton("\u25BE", (_, _) =>
                {
                    calendar.SelectedDate = calendar.DisplayDate = (EditValue as DateTime?)?.Date ?? DateTime.Today;
                    popup.IsOpen = true;
                });
            }
        }

        protected override string FormatValue(object value) => (value as DateTime?)?.ToString(MaskUseAsDisplayFormat ? Mask : null);

        protected override object ParseText(string text)
        {
            if (string.IsNullOrWhiteSpace(text))
            {
                return null;
            }
            return DateTime.TryParse(text, out DateTime date) ? date : EditValue;
        }
    }

    /// <summary>
    /// A password box; EditValue is the password.
    /// </summary>
    public class PasswordBoxEdit : BaseEdit
    {
        private readonly PasswordBox passwordBox = new();

        public PasswordBoxEdit()
        {
            passwordBox.PasswordChanged += (_, _) => SetEditValueFromControl(passwordBox.Password);
            SetEditor(passwordBox);
        }

        public string Password
        {
            get => EditValue as string;
            set => EditValue = value;
        }

        protected override void ShowValue()
        {
            passwordBox.Password = EditValue as string ?? "";
        }
    }
}
