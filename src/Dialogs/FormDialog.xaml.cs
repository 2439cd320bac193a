/*
 * Builds a modal form from a list of element descriptors and sizes the window to fit them. Each
 * Add method creates one descriptor and sets its width from the explicit width, then
 * ElementsWidth, then 200, adding more when there is no label. It appends the descriptor to
 * DialogFormElements and returns it, so the caller can read its values after the dialog closes.
 * When the window loads, the list is bound to FlowLayout, the window size is measured from it, the
 * first input element gets focus and the window is centred on the main window.
 * ShowDialogCustomButtons replaces the stock footer with caller-defined buttons by setting a flag
 * before ShowDialog, and the Loaded handler reads that flag.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using DevExpress.Xpf.Core;
using DevexpressGenericDialogs.Helper;
using DevexpressGenericDialogs.Interface;
using DevexpressGenericDialogs.Model;
using Color = System.Windows.Media.Color;

namespace DevexpressGenericDialogs.Dialogs
{
    /// <summary>
    /// Interaction logic for FormDialog.xaml
    /// </summary>
    public partial class FormDialog : DXDialog
    {
        /// <summary>
        /// Label column width. When an Add method gets a null description, it adds this plus 10 to
        /// the element's width, so the default 200 becomes 200 + 120 + 10 = 330.
        /// </summary>
        public double DescriptionWidth { get; set; } = 120;
        public string DialogTitle { get; set; }
        public string Message { get; }

        /// <summary>
        /// Dialog-wide default element width, used when an Add call passes no width; when both are
        /// null the element gets 200.
        /// </summary>
        public int? ElementsWidth { get; }
        /// <summary>
        /// When set, replaces the measured height in the Loaded handler, and AddToHeight is then
        /// ignored; OverwriteWidth does the same for the width.
        /// </summary>
        public double? OverwriteHeight { get; set; }
        public double? OverwriteWidth { get; set; }

        /// <summary>
        /// Extra pixels added to the measured height and width; each one applies only when the
        /// matching Overwrite value is null.
        /// </summary>
        public double? AddToHeight { get; set; }
        public double? AddToWidht { get; set; }
        public TextAlignment LabelHorizontalAlignment { get; set; }

        /// <summary>
        /// The first entry that is not an empty, header or text element gets focus when the window
        /// loads.
        /// </summary>
        public List<IDialogFormElement> DialogFormElements { get; set; }
        /// <summary>
        /// Set by ShowDialogCustomButtons just before ShowDialog; the Loaded handler then hides
        /// Footer and shows ButtonRow.
        /// </summary>
        private bool _hideFooter;

        /// <summary>
        /// The constructor that takes a parameter object copies its fields into the main
        /// constructor. It then applies the label width and alignment, which override the 120 and
        /// Left defaults of the main constructor.
        /// </summary>
        public FormDialog(FormDialogParameter param, List<IDialogFormElement> dialogFormElements = null) : this(param.DialogTitle, param.Message, dialogFormElements, param.ElementsWidth, param.OverwriteHeight, param.OverwriteWidth)
        {
            DescriptionWidth = param.DescriptionWidth;
            LabelHorizontalAlignment = param.LabelHorizontalAlignment;
        }

        public FormDialog(string dialogTitle, string message = null, List<IDialogFormElement> dialogFormElements = null, int? elementsWidth = null, double? overwriteHeight = null, double? overwriteWidth = null)
        {
            DialogTitle = dialogTitle;
            Message = message;
            ElementsWidth = elementsWidth;
            OverwriteHeight = overwriteHeight;
            OverwriteWidth = overwriteWidth;
            // A null list becomes a new empty one, so every Add method can append to it. A list
            // passed in is kept by reference, so the Add methods also append to the caller's list.
            DialogFormElements = dialogFormElements ?? new List<IDialogFormElement>();
            // Must run before the next two lines, since Description and the other XAML-named parts
            // are only assigned once the markup is loaded.
            InitializeComponent();
            Description.Text = message;
            Title = dialogTitle;
            LabelHorizontalAlignment = TextAlignment.Left;
        }

        public TextBoxFormElement AddTextbox(string description, string text = null, string hint = null, int? height = null, int? width = null, bool? multiline = null, bool isFlowBreak = false)
        {
            var formElement = new TextBoxFormElement
            {
                ElementDescription = description,
                ElementHeight = height,
                ElementWidth = width ?? ElementsWidth ?? 200,
                ElementHint = hint,
                Multiline = multiline.GetValueOrDefault(),
                Text = text,
                IsFlowBreak = isFlowBreak
            };
            // A null multiline becomes false. With no label, the width grows by DescriptionWidth +
            // 10, which Convert.ToInt32 rounds to the nearest integer with ties to even: 120.5 +
            // 10 gives 130.
            if (description == null)
                formElement.ElementWidth += Convert.ToInt32(DescriptionWidth + 10);
            DialogFormElements.Add(formElement);

            return formElement;
        }

        /// <summary>
        /// Creates a text element with an optional font and wrapping flag; the Loaded handler skips
        /// text elements when it picks the element to focus.
        /// </summary>
        public TextFormElement AddText(string description, string text = null, string hint = null, int? height = null, int? width = null, GenericDialogFont font = null, bool textWraping = true, bool isFlowBreak = false)
        {
            var formElement = new TextFormElement
            {
                ElementDescription = description,
                ElementHeight = height,
                ElementWidth = width ?? ElementsWidth ?? 200,
                ElementHint = hint,
                TextWraping = textWraping,
                Text = text,
                Font = font,
                IsFlowBreak = isFlowBreak
            };
            if (description == null)
                formElement.ElementWidth += Convert.ToInt32(DescriptionWidth + 10);
            DialogFormElements.Add(formElement);

            return formElement;
        }

        public CheckBoxFormElement AddCheckbox(string description, bool isChecked = false, string hint = null, int? width = null, bool isFlowBreak = false)
        {
            var formElement = new CheckBoxFormElement
            {
                ElementDescription = description,
                ElementWidth = width ?? ElementsWidth ?? 200,
                ElementHint = hint,
                Checked = isChecked,
                IsFlowBreak = isFlowBreak
            };
            if (description == null)
                formElement.ElementWidth += Convert.ToInt32(DescriptionWidth + 10);
            DialogFormElements.Add(formElement);

            return formElement;
        }

        /// <summary>
        /// selectedItems, displayMember and valueMember are stored as given, so an omitted
        /// selection stays null rather than becoming an empty list.
        /// </summary>
        public CheckListBoxFormElement AddCheckListBox(string description, List<object> itemSource, List<object> selectedItems = null, string hint = null, int? width = null, bool isFlowBreak = false, string displayMember = null, string valueMember = null)
        {
            var formElement = new CheckListBoxFormElement
            {
                ElementDescription = description,
                ElementWidth = width ?? ElementsWidth ?? 200,
                ElementHint = hint,
                DisplayMember = displayMember,
                ItemSource = itemSource,
                SelectedItems =  selectedItems,
                ValueMember = valueMember,
                IsFlowBreak = isFlowBreak
            };
            if (description == null)
                formElement.ElementWidth += Convert.ToInt32(DescriptionWidth + 10);
            DialogFormElements.Add(formElement);

            return formElement;
        }

        public PasswordFormElement AddPasswordBox(string description, string password = null, string hint = null, int? width = null, bool isFlowBreak = false)
        {
            var formElement = new PasswordFormElement()
            {
                ElementDescription = description,
                ElementWidth = width ?? ElementsWidth ?? 200,
                ElementHint = hint,
                Password = password,
                IsFlowBreak = isFlowBreak
            };
            if (description == null)
                formElement.ElementWidth += Convert.ToInt32(DescriptionWidth + 10);
            DialogFormElements.Add(formElement);

            return formElement;
        }

        public ComboboxFormElement AddCombobox(string description, List<object> itemSource, object selectedItem = null, string hint = null, int? width = null, bool enableClearValue = false, bool isFlowBreak = false, string displayMember = null, string valueMember = null)
        {
            var formElement = new ComboboxFormElement
            {
                ElementDescription = description,
                ElementWidth = width ?? ElementsWidth ?? 200,
                ElementHint = hint,
                EnableClearValue = enableClearValue,
                DisplayMember = displayMember,
                ItemSource = itemSource,
                SelectedItem = selectedItem,
                ValueMember = valueMember,
                IsFlowBreak = isFlowBreak
            };
            if (description == null)
                formElement.ElementWidth += Convert.ToInt32(DescriptionWidth + 10);
            DialogFormElements.Add(formElement);

            return formElement;
        }

        /// <summary>
        /// T must be a struct that implements IConvertible. The items come from
        /// EnumHelper.GetValues&lt;T&gt;, boxed to object so the element gets the same
        /// List&lt;object&gt; item source as AddCombobox.
        /// </summary>
        public ComboboxFormElement AddEnumCombobox<T>(string description, object selectedItem = null, string hint = null, int? width = null, bool enableClearValue = false, bool isFlowBreak = false, string displayMember = null, string valueMember = null) where T : struct, IConvertible
        {
            var formElement = new ComboboxFormElement
            {
                ElementDescription = description,
                ElementWidth = width ?? ElementsWidth ?? 200,
                ElementHint = hint,
                EnableClearValue = enableClearValue,
                DisplayMember = displayMember,
                ItemSource = EnumHelper.GetValues<T>().Select(x => (object)x).ToList(),
                SelectedItem = selectedItem,
                ValueMember = valueMember,
                IsFlowBreak = isFlowBreak
            };
            if (description == null)
                formElement.ElementWidth += Convert.ToInt32(DescriptionWidth + 10);
            DialogFormElements.Add(formElement);

            return formElement;
        }

        public RadioGroupFormElement AddRadioGroup(string description, List<object> itemSource, object selectedItem = null, string hint = null, int? width = null, bool isFlowBreak = false, string displayMember = null, string valueMember = null)
        {
            var formElement = new RadioGroupFormElement()
            {
                ElementDescription = description,
                ElementWidth = width ?? ElementsWidth ?? 200,
                ElementHint = hint,
                DisplayMember = displayMember,
                ItemSource = itemSource,
                SelectedItem = selectedItem,
                ValueMember = valueMember,
                IsFlowBreak = isFlowBreak
            };
            if (description == null)
                formElement.ElementWidth += Convert.ToInt32(DescriptionWidth + 10);
            DialogFormElements.Add(formElement);

            return formElement;
        }

        /// <summary>
        /// dateTime has no default, so callers must pass it, even if it is null; type goes to the
        /// element's constructor rather than to a property.
        /// </summary>
        public DatepickerFormElement AddDatePicker(string description, DatePickerType type, DateTime? dateTime, string hint = null, int? width = null, bool isFlowBreak = false)
        {
            var formElement = new DatepickerFormElement(type)
            {
                ElementDescription = description,
                ElementWidth = width ?? ElementsWidth ?? 200,
                ElementHint = hint,
                DateTime = dateTime,
                IsFlowBreak = isFlowBreak
            };
            if (description == null)
                formElement.ElementWidth += Convert.ToInt32(DescriptionWidth + 10);
            DialogFormElements.Add(formElement);

            return formElement;
        }

        /// <summary>
        /// Empty and header entries get no width, description or hint and are not returned; both
        /// kinds are skipped when the element to focus is chosen.
        /// </summary>
        public void AddEmptyElement(bool isFlowBreak = false)
        {
            DialogFormElements.Add(new EmptyFormElement() { IsFlowBreak = isFlowBreak });
        }

        public void AddHeaderFormElement(string headerText, bool isFlowBreak = false)
        {
            DialogFormElements.Add(new HeaderFormElement() { Header = headerText, IsFlowBreak = isFlowBreak });
        }

        /// <summary>
        /// pathIsTextEditable defaults to true, but a null passed in is stored as null.
        /// </summary>
        public PathSelectorFormElement AddPathSelector(string description, PathSelectorType selectorType, string path = null, string hint = null, bool? pathIsTextEditable = true, int? width = null, bool isFlowBreak = false)
        {
            var formElement = new PathSelectorFormElement(selectorType)
            {
                ElementDescription = description,
                ElementWidth = width ?? ElementsWidth ?? 200,
                ElementHint = hint,
                IsFlowBreak = isFlowBreak,
                PathIsTextEditable = pathIsTextEditable,
                Path = path
            };
            if (description == null)
                formElement.ElementWidth += Convert.ToInt32(DescriptionWidth + 10);
            DialogFormElements.Add(formElement);

            return formElement;
        }

        public ButtonFormElement AddButton(string description, string buttonText, string hint = null, int? width = null, bool isFlowBreak = false)
        {
            var formElement = new ButtonFormElement()
            {
                ElementDescription = description,
                ElementWidth = width ?? ElementsWidth ?? 200,
                ElementHint = hint,
                IsFlowBreak = isFlowBreak,
                ButtonText = buttonText
            };
            if (description == null)
                formElement.ElementWidth += Convert.ToInt32(DescriptionWidth + 10);
            DialogFormElements.Add(formElement);

            return formElement;
        }

        private void FormDialog_OnLoaded(object sender, RoutedEventArgs e)
        {
            // Bound on load, after the Add calls made between construction and showing, so the
            // list is complete when FlowLayout reads it.
            FlowLayout.ItemsSource = DialogFormElements;

            // A message of only whitespace counts as empty, which matches CalculateSize adding no
            // text height for it.
            Description.Visibility = !string.IsNullOrWhiteSpace(Message) ? Visibility.Visible : Visibility.Collapsed;

            // Only true when ShowDialogCustomButtons filled ButtonRow before showing.
            if (_hideFooter)
            {
                Footer.Visibility = Visibility.Collapsed;
                ButtonRow.Visibility = Visibility.Visible;
            }

            //Stretch popup to respect elements size                        
            Height = 2000;
            Width = 2000;
            // CalculateSize runs while the window is 2000 by 2000, and its result replaces that
            // size on the next two lines.
            var calculatedSize = CalculateSize();
            // An Overwrite value wins outright; otherwise the AddTo value, or 0, is added. For
            // example, a measured 400 by 327 with AddToHeight 50 and nothing else set gives a
            // window 377 high and 400 wide.
            Height = OverwriteHeight ?? calculatedSize.Height + (AddToHeight ?? 0);
            Width = OverwriteWidth ?? calculatedSize.Width + (AddToWidht ?? 0);

            //focus first element
            DialogFormElements.FirstOrDefault(x => x is not EmptyFormElement && x is not HeaderFormElement && x is not TextFormElement)?.Focus();

            //Positioning relative to positioning window (for multi monitors)
            if (Application.Current == null) return;
            var mainWindow = Application.Current.MainWindow;
            // With no Application or no main window, the method returns early and the window keeps
            // the position the platform gives it.
            if (mainWindow == null) return;
            // The Width and Height just set are used, as ActualWidth and ActualHeight still hold
            // the previous layout. The dialog is centred on the main window's own bounds rather
            // than the primary screen, so it opens on the same monitor as that window.
            Left = mainWindow.Left + (mainWindow.Width - Width) /2;
            Top = mainWindow.Top + (mainWindow.Height - Height) /2;
        }

        /// <summary>
        /// Width is the flow layout's width plus 20. The message is measured at that width with up
        /// to 1000 of height, so its wrapped height is known, and a blank message contributes 0,
        /// which matches its collapsed state. Height adds a fixed 40 + 55, so a 380 by 200 layout
        /// with a message 32 high gives 400 by 327.
        /// </summary>
        private WindowSize CalculateSize()
        {
            var size = FlowLayout.GetSize();
            double width = size.Width + 20;

            Description.Measure(new Size(width, 1000));
            double textHeight = !string.IsNullOrWhiteSpace(Message) ? Description.DesiredSize.Height : 0;

            double height = size.Height + textHeight + 40 + 55;

            return new WindowSize(width, height);
        }

        [Serializable]
        private class WidthElement
        {
            public Guid Id { get; set; }
            public int? ElementWidth { get; set; }
            public bool IsFlowBreak { get; set; }
            public FrameworkElement LayoutItem { get; set; }

            public WidthElement()
            {
                Id = Guid.NewGuid();
            }
        }

        /// <summary>
        /// Calls the generic overload with FormDialogResult as the return type.
        /// </summary>
        public FormDialogResult ShowDialogCustomButtons(params ButtonDefinition<FormDialogResult>[] buttonDefinitions)
        {
            return ShowDialogCustomButtons<FormDialogResult>(buttonDefinitions);
        }


        public T ShowDialogCustomButtons<T>(params ButtonDefinition<T>[] buttonDefinitions)
        {
            // The click handlers capture this variable. Because ShowDialog blocks until the window
            // closes, the value a closing button stores here is what the method returns; otherwise
            // it stays default(T).
            T returnValue = default;
            //No footer buttons defined - just show as normal dialog
            if (buttonDefinitions == null || buttonDefinitions.Length == 0)
            {
                // With no definitions, _hideFooter stays false, so the stock footer is shown and
                // the result is default(T).
                ShowDialog();
                return returnValue;
            }

            //Create simple buttons for button definitions and add to form
            var buttons = buttonDefinitions.Select(x =>
            {
                // Each definition becomes one SimpleButton, and the 6-pixel left margin spaces
                // adjacent buttons apart.
                SimpleButton btn = new SimpleButton() { Content = x.Text, ToolTip = x.Hint, Margin = new Thickness(6, 0, 0, 0) };
                btn.Click += delegate
                {
                    // The button's Action runs first; a button that does not close on click
                    // leaves the dialog open and the return value as it was.
                    x.Action?.Invoke();
                    if (!x.CloseOnClick) return;
                    DialogResult = x.DialogResult;
                    returnValue = x.ReturnValue;
                    Close();
                };

                return btn;
            });

            // The Select query is not materialized here, so the buttons are created when ButtonRow
            // enumerates it.
            ButtonRow.ItemsSource = buttons;
            // Must be set before ShowDialog, since the Loaded handler that reads it runs during
            // ShowDialog.
            _hideFooter = true;

            ShowDialog();

            return returnValue;
        }



    }
}
