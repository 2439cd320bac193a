/*
 * Builds a DevExpress DXDialog that shows a two-column form: labels on the left, editors on the
 * right, and an optional message row on top. Callers describe each field as an IDialogFormElement
 * model in DialogFormElements, either through the constructor or through the Add methods. Each Add
 * method stores the model and then calls GenerateDialog, which throws the previous window away and
 * builds a new one with one grid row per model. Every editor gets a LostFocus handler that copies
 * the user's value back into the model stored under the same key, so the models hold the edited
 * values once focus has left their controls. DialogFormUiElements maps the same keys to the live
 * controls of the current Dialog.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Editors;
using DevexpressGenericDialogs.Interface;
using DevexpressGenericDialogs.Model;
using CheckBox = System.Windows.Controls.CheckBox;
using MessageBox = System.Windows.MessageBox;
using Orientation = System.Windows.Controls.Orientation;

namespace DevexpressGenericDialogs.Dialogs
{
    /// <summary>
    /// Dialog is replaced on every regeneration, so a caller that keeps a reference to it should
    /// take that reference after its last Add call.
    /// </summary>
    public class OldFormDialog
    {
        /// <summary>
        /// Optional fixed window height, applied to each new DXDialog; null leaves the window sized
        /// by SizeToContent.
        /// </summary>
        private double? _height;
        /// <summary>
        /// Optional fixed window width, applied to each new DXDialog in the same way as _height.
        /// </summary>
        private double? _width;
        /// <summary>
        /// Backing field for Dialog; it is reassigned by every GenerateDialog call and is also
        /// written by the grid-building delegate, which sets its Content.
        /// </summary>
        private DXDialog _dialog;

        /// <summary>
        /// The setter is private, so only GenerateDialog changes the window; a reference taken
        /// before a later Add still points to the old window, without the new row.
        /// </summary>
        public DXDialog Dialog
        {
            get { return _dialog; }
            private set { _dialog = value; }
        }

        /// <summary>
        /// Models keyed by element name; rows are laid out in this dictionary's enumeration order.
        /// The LostFocus handlers look a model up by key in whatever dictionary this property holds
        /// at the moment the event fires.
        /// </summary>
        public Dictionary<string, IDialogFormElement> DialogFormElements { get; set; }

        /// <summary>
        /// Live controls of the current Dialog, keyed like DialogFormElements, e.g. a TextBox or a
        /// DateEdit. An element whose type matches none of the branches in GenerateDialog gets a
        /// label but no entry here.
        /// </summary>
        public Dictionary<string, object> DialogFormUiElements { get; set; }

        /// <summary>
        /// Used as the window caption when the dialog is generated; a later change shows up only
        /// after the next regeneration.
        /// </summary>
        public string Title { get; set; }

        /// <summary>
        /// Shown as a full-width label in row 0; a null or whitespace-only message gives a 10-pixel
        /// spacer row instead.
        /// </summary>
        public string Message { get; set; }

        /// <summary>
        /// The grid is built here from the elements passed in, and built again by each Add method, so
        /// an element added later gets its row in a new Dialog.
        /// </summary>
        public OldFormDialog(string title, string message, Dictionary<string, IDialogFormElement> dialogFormElements = null, double? width = null,
                          double? height = null)
        {
            // A null argument gets an empty dictionary so the Add methods can always insert into
            // it; a dictionary that is passed in is stored by reference, not copied.
            DialogFormElements = dialogFormElements ?? new Dictionary<string, IDialogFormElement>();
            Title = title;
            Message = message;
            _height = height;
            _width = width;
            // Builds the first window right away, so Dialog is set even before any element is
            // added; with no elements the width calculation falls back to 100.
            GenerateDialog();
        }

        public TextBoxFormElement AddTextbox(string description, string text, string hint = null,
                                             int? height = null,
                                             int? width = null,
                                             bool? multiline = null,
                                             string elementName = null)
        {
            // The key defaults to the description with spaces removed, e.g. "User name" becomes
            // "UserName"; a null description with no elementName throws here. Dictionary.Add
            // throws ArgumentException on a duplicate key before any rebuild, so the current
            // dialog stays as it was.
            var dialogFormElementName = elementName ?? description.Replace(" ", "");
            // Width defaults to 100 and Multiline to false; Height stays null unless given, which
            // leaves the TextBox's height unset in GenerateDialog.
            DialogFormElements.Add(dialogFormElementName, new TextBoxFormElement
                                                              {
                                                                  ElementDescription = description,
                                                                  ElementHeight = height,
                                                                  ElementHint = hint,
                                                                  ElementWidth = width ?? 100,
                                                                  Multiline = multiline ?? false,
                                                                  Text = text
                                                              });
            // Rebuilds the whole form so the new row appears, replacing both Dialog and
            // DialogFormUiElements.
            GenerateDialog();
            // Returns the instance that was just stored, so the caller can read its Text after the
            // dialog closes, once the LostFocus handler has updated it.
            return (TextBoxFormElement) DialogFormElements[dialogFormElementName];
        }

        public CheckBoxFormElement AddCheckbox(string description, bool isChecked = false, string hint = null, int? width = null,
                                               string elementName = null)
        {
            // Same key rule as AddTextbox: elementName if given, otherwise the description without
            // spaces.
            var dialogFormElementName = elementName ?? description.Replace(" ", "");
            // The model's Checked is set from a plain bool, so a new checkbox starts either
            // checked or unchecked and is never indeterminate.
            DialogFormElements.Add(dialogFormElementName, new CheckBoxFormElement
                                                              {
                                                                  ElementDescription = description,
                                                                  ElementHint = hint,
                                                                  ElementWidth = width ?? 100,
                                                                  Checked = isChecked
                                                              });
            // Rebuild so the checkbox row is shown.
            GenerateDialog();
            // The returned model receives the box's IsChecked value when the box loses focus.
            return (CheckBoxFormElement) DialogFormElements[dialogFormElementName];
        }

        public CheckListBoxFormElement AddCheckListBox(string description, List<object> itemSource,
                                                       List<object> selectedItems = null, string hint = null, int? width = null,
                                                       string elementName = null, string displayMember = null, string valueMember = null)
        {
            // Same key rule as the other Add methods; a duplicate key throws before any rebuild.
            var dialogFormElementName = elementName ?? description.Replace(" ", "");
            // itemSource and selectedItems are stored as the caller's list objects, and
            // GenerateDialog hands them to the ListBoxEdit as ItemsSource and EditValue.
            DialogFormElements.Add(dialogFormElementName, new CheckListBoxFormElement
                                                              {
                                                                  ElementDescription = description,
                                                                  ElementHint = hint,
                                                                  ElementWidth = width ?? 100,
                                                                  DisplayMember = displayMember,
                                                                  ItemSource = itemSource,
                                                                  SelectedItems = selectedItems,
                                                                  ValueMember = valueMember
                                                              });
            // Rebuild so the checked list appears in its own row.
            GenerateDialog();
            // The returned model's SelectedItems is replaced by a new list when the control loses
            // focus.
            return (CheckListBoxFormElement)DialogFormElements[dialogFormElementName];
        }

        public PasswordFormElement AddPasswordBox(string description, string password, string hint = null, int? width = null,
                                                  string elementName = null)
        {
            // Same key rule as the other Add methods.
            var dialogFormElementName = elementName ?? description.Replace(" ", "");
            // The password string is written into the PasswordBox when the form is generated and
            // read back from it on LostFocus.
            DialogFormElements.Add(dialogFormElementName, new PasswordFormElement
                                                              {
                                                                  ElementDescription = description,
                                                                  ElementHint = hint,
                                                                  ElementWidth = width ?? 100,
                                                                  Password = password
                                                              });
            // Rebuild so the password row is shown.
            GenerateDialog();
            // Read Password from the returned model after the user has left the box.
            return (PasswordFormElement) DialogFormElements[dialogFormElementName];
        }

        public ComboboxFormElement AddCombobox(string description, List<object> itemSource, object selectedItem = null,
                                               string hint = null, int? width = null, bool enableClearValue = false,
                                               string elementName = null, string displayMember = null, string valueMember = null)
        {
            // Same key rule as the other Add methods.
            var dialogFormElementName = elementName ?? description.Replace(" ", "");
            // enableClearValue later places a null-value button in the editor, letting the user
            // reset the selection.
            DialogFormElements.Add(dialogFormElementName, new ComboboxFormElement
                                                              {
                                                                  ElementDescription = description,
                                                                  ElementHint = hint,
                                                                  ElementWidth = width ?? 100,
                                                                  EnableClearValue = enableClearValue,
                                                                  DisplayMember = displayMember,
                                                                  ItemSource = itemSource,
                                                                  SelectedItem = selectedItem,
                                                                  ValueMember = valueMember
                                                              });
            // Rebuild so the combobox row is shown.
            GenerateDialog();
            // The returned model's SelectedItem follows the editor's EditValue once the editor
            // loses focus.
            return (ComboboxFormElement)DialogFormElements[dialogFormElementName];
        }

        public RadioGroupFormElement AddRadioGroup(string description, List<object> itemSource, object selectedItem = null,
                                                     string hint = null, int? width = null, string elementName = null, string displayMember = null,
                                                     string valueMember = null)
        {
            // Same key rule as the other Add methods.
            var dialogFormElementName = elementName ?? description.Replace(" ", "");
            // Item source, display member and value member are passed through unchanged to the
            // ListBoxEdit that GenerateDialog creates.
            DialogFormElements.Add(dialogFormElementName, new RadioGroupFormElement
                                                              {
                                                                  ElementDescription = description,
                                                                  ElementHint = hint,
                                                                  ElementWidth = width ?? 100,
                                                                  DisplayMember = displayMember,
                                                                  ItemSource = itemSource,
                                                                  SelectedItem = selectedItem,
                                                                  ValueMember = valueMember
                                                              });
            // Rebuild so the radio group row is shown.
            GenerateDialog();
            // The returned model's SelectedItem is updated from EditValue on LostFocus.
            return (RadioGroupFormElement)DialogFormElements[dialogFormElementName];
        }

        public DatepickerFormElement AddDatePicker(string description, DatePickerType type ,DateTime? dateTime, string hint = null, int? width = null,
                                                   string elementName = null)
        {
            // Same key rule as the other Add methods.
            var dialogFormElementName = elementName ?? description.Replace(" ", "");
            // The picker type goes to the constructor rather than an initializer; GenerateDialog
            // switches on it to choose the mask, and a value outside Date, DateTime and Time makes
            // the rebuild throw ArgumentOutOfRangeException.
            DialogFormElements.Add(dialogFormElementName, new DatepickerFormElement(type)
                                                              {
                                                                  ElementDescription = description,
                                                                  ElementHint = hint,
                                                                  ElementWidth = width ?? 100,
                                                                  DateTime = dateTime, 
                                                              });
            // Rebuild so the date row is shown.
            GenerateDialog();
            // The returned model's DateTime is refreshed from the editor on LostFocus.
            return (DatepickerFormElement)DialogFormElements[dialogFormElementName];
        }

        /// <summary>
        /// Rebuilds the form from scratch. It empties the control map, creates a new DXDialog with
        /// the title and an OK button, and applies any fixed size. It then runs createGrid, which
        /// lays out the rows and sets the grid as the window's content. createGrid must run after
        /// _dialog is assigned, because its last step writes _dialog.Content.
        /// </summary>
        private void GenerateDialog()
        {
            // A fresh map on each call drops the controls of the previous window, so the Add calls
            // below never meet a key left over from an earlier build.
            DialogFormUiElements = new Dictionary<string, object>();
            // The layout is wrapped in a delegate and invoked only at the end of the method, once
            // the new _dialog exists.
            var createGrid = new Action(delegate
                                        {
                                            
                                            var grid = new Grid();

                                            // Index of the first element row; element k goes to
                                            // grid row k + rowOffset, and both branches below set
                                            // this to 1.
                                            int rowOffset = 0;

                                            // Column 0 sizes to the widest label.
                                            grid.ColumnDefinitions.Add(new ColumnDefinition
                                                                           {Width = GridLength.Auto});
                                            // Column 1 takes all remaining width for the editors.
                                            grid.ColumnDefinitions.Add(new ColumnDefinition{Width = new GridLength(1, GridUnitType.Star)});

                                            // The message row spans both columns.
                                            if (!string.IsNullOrWhiteSpace(Message))
                                            {
                                                grid.RowDefinitions.Add(new RowDefinition {Height = GridLength.Auto});
                                                var lbl = new Label
                                                              {
                                                                  Content = Message,
                                                                  Margin = new Thickness(5, 5, 5, 5),
                                                                  HorizontalAlignment = HorizontalAlignment.Stretch,
                                                                  VerticalAlignment = VerticalAlignment.Stretch,
                                                                  VerticalContentAlignment = VerticalAlignment.Center
                                                              };
                                                Grid.SetRow(lbl, 0);
                                                Grid.SetColumn(lbl, 0);
                                                // Spanning both columns keeps a long message from
                                                // being squeezed into the label column's width.
                                                Grid.SetColumnSpan(lbl, 2);
                                                grid.Children.Add(lbl);
                                                // Elements start below the message.
                                                rowOffset = 1;
                                            }
                                            else
                                            {
                                                // Without a message, a 10-pixel spacer takes row 0,
                                                // so element rows still start at 1.
                                                grid.RowDefinitions.Add(new RowDefinition
                                                                            {Height = new GridLength(10, GridUnitType.Pixel)});
                                                rowOffset = 1;
                                            }

                                            // One auto-height row per element; with three elements
                                            // and rowOffset 1 the grid has rows 0 to 3.
                                            for (int i = 0; i < DialogFormElements.Count; i++)
                                            {
                                                grid.RowDefinitions.Add(new RowDefinition {Height = GridLength.Auto});
                                            }

                                            // Max over nullable widths skips nulls and returns
                                            // null for an empty dictionary. For example, widths
                                            // 100, 250 and 100 give 250. Every editor then uses
                                            // this single width, so the largest request sets the
                                            // width of all of them.
                                            int? widthElements = DialogFormElements.Max(x => x.Value.ElementWidth);
                                            // Null (no elements, or every width null) or 0 becomes
                                            // 100.
                                            widthElements = widthElements == null || widthElements == 0 ? 100 : widthElements;
                                            // Converted to double for the WPF Width properties;
                                            // following the example above, 250 becomes 250.0.
                                            var uiElementWidth = Convert.ToDouble(widthElements == null || widthElements == 0 ? 150 : widthElements);
                                            // i is the grid row, and i - rowOffset is the
                                            // element's position in the dictionary.
                                            for (int i = rowOffset; i < DialogFormElements.Count + rowOffset; i++)
                                            {
                                                // ElementAt enumerates the dictionary from the start
                                                // on each call; key and value are read for the same
                                                // position.
                                                var dialogFormElement = DialogFormElements.ElementAt(i - rowOffset).Value;
                                                var dialogFormElementName = DialogFormElements.ElementAt(i - rowOffset).Key;
                                                // Falls back to the key when no description is set.
                                                // The hint becomes the label's tooltip, not the
                                                // editor's.
                                                var lblDescription = new Label
                                                                         {
                                                                             Content = dialogFormElement.ElementDescription ?? dialogFormElementName,
                                                                             Margin = new Thickness(5, 1, 5, 1),
                                                                             ToolTip = dialogFormElement.ElementHint,
                                                                             HorizontalAlignment = HorizontalAlignment.Stretch,
                                                                             VerticalAlignment = VerticalAlignment.Stretch,
                                                                             VerticalContentAlignment = VerticalAlignment.Center
                                                                         };
                                                Grid.SetRow(lblDescription, i);
                                                Grid.SetColumn(lblDescription, 0);

                                                grid.Children.Add(lblDescription);

                                                // The type check is an exact comparison, so a class
                                                // derived from one of these element types matches no
                                                // branch and gets only its label.
                                                if (dialogFormElement.GetType() == typeof (TextBoxFormElement))
                                                {
                                                    var uiTextBoxFormElement = (TextBoxFormElement) dialogFormElement;
                                                    // AcceptsReturn follows Multiline, so the Enter key
                                                    // inserts a line break only in multiline boxes.
                                                    var uiTextBox = new TextBox
                                                                        {
                                                                            Text = uiTextBoxFormElement.Text,
                                                                            Margin = new Thickness(5, 1, 5, 1),
                                                                            Width = uiElementWidth,
                                                                            HorizontalAlignment = HorizontalAlignment.Stretch,
                                                                            VerticalAlignment = VerticalAlignment.Center,
                                                                            VerticalContentAlignment = VerticalAlignment.Center,
                                                                            AcceptsReturn = uiTextBoxFormElement.Multiline,                                                                            
                                                                        };

                                                    // An explicit height fixes the box size, moves the
                                                    // text to the top, and shows a vertical scrollbar
                                                    // only when the content overflows.
                                                    if (uiTextBoxFormElement.ElementHeight != null)
                                                    {
                                                        uiTextBox.Height = (double) uiTextBoxFormElement.ElementHeight;
                                                        uiTextBox.VerticalContentAlignment = VerticalAlignment.Top;
                                                        uiTextBox.VerticalScrollBarVisibility = ScrollBarVisibility.Auto;
                                                    }


                                                    // Writes back on LostFocus rather than on each
                                                    // keystroke, so the model's Text is current only
                                                    // after the box has lost focus. The model is looked
                                                    // up by key when the event fires.
                                                    uiTextBox.LostFocus += delegate(object sender, RoutedEventArgs args)
                                                                               {
                                                                                   ((TextBoxFormElement)DialogFormElements[dialogFormElementName]).Text = ((TextBox)sender).Text;
                                                                               };

                                                    // Same row as its label, in the editor column.
                                                    Grid.SetRow(uiTextBox, i);
                                                    Grid.SetColumn(uiTextBox, 1);
                                                    grid.Children.Add(uiTextBox);
                                                    // Registered under the element's key so callers can
                                                    // reach the control through DialogFormUiElements.
                                                    DialogFormUiElements.Add(dialogFormElementName, uiTextBox);
                                                }

                                                if (dialogFormElement.GetType() == typeof(DatepickerFormElement))
                                                {
                                                    var uiDatePickerFormElement = (DatepickerFormElement)dialogFormElement;
                                                    // Starts with calendar style settings; the Time case
                                                    // below swaps them for picker settings.
                                                    var uiDateEdit = new DateEdit
                                                    {
                                                        
                                                        Margin = new Thickness(5, 1, 5, 1),
                                                        MaskUseAsDisplayFormat = true,
                                                        Width = uiElementWidth,
                                                        HorizontalAlignment = HorizontalAlignment.Stretch,
                                                        VerticalAlignment = VerticalAlignment.Center,
                                                        VerticalContentAlignment = VerticalAlignment.Center,
                                                        StyleSettings = new DateEditCalendarStyleSettings(),                                                        
                                                    };

                                                    // The nullable value is cast only when set, so an
                                                    // element without a date leaves the editor's
                                                    // DateTime untouched.
                                                    if (uiDatePickerFormElement.DateTime != null)
                                                    {
                                                        uiDateEdit.DateTime = (DateTime) uiDatePickerFormElement.DateTime;
                                                    }



                                                    // These are standard .NET date format specifiers:
                                                    // "d" short date, "g" general short date and
                                                    // time, "T" long time.
                                                    switch (uiDatePickerFormElement.DatePickerType)
                                                    {
                                                        // Date only.
                                                        case DatePickerType.Date:
                                                            uiDateEdit.Mask = "d";
                                                            break;
                                                        // Date together with a short time.
                                                        case DatePickerType.DateTime:
                                                            uiDateEdit.Mask = "g";
                                                            break;
                                                        // Time only.
                                                        case DatePickerType.Time:
                                                            uiDateEdit.Mask = "T";
                                                            // A time editor uses picker-style settings in place
                                                            // of the calendar created above.
                                                            uiDateEdit.StyleSettings = new DateEditPickerStyleSettings();                                                            
                                                            break;
                                                        default:
                                                            // Any other DatePickerType stops the whole build
                                                            // before the grid becomes the window's content, and
                                                            // the exception leaves through the Add method that
                                                            // started it.
                                                            throw new ArgumentOutOfRangeException();
                                                    }


                                                    

                                                    // Copies the editor's DateTime into the model's
                                                    // nullable DateTime once the editor loses focus.
                                                    uiDateEdit.LostFocus += delegate(object sender, RoutedEventArgs args)
                                                    {
                                                        ((DatepickerFormElement)DialogFormElements[dialogFormElementName]).DateTime = ((DateEdit)sender).DateTime;
                                                    };

                                                    // Placed in the editor column of its row.
                                                    Grid.SetRow(uiDateEdit, i);
                                                    Grid.SetColumn(uiDateEdit, 1);
                                                    grid.Children.Add(uiDateEdit);
                                                    // Lets callers reach the DateEdit by key.
                                                    DialogFormUiElements.Add(dialogFormElementName, uiDateEdit);
                                                }

                                                if (dialogFormElement.GetType() == typeof(PasswordFormElement))
                                                {
                                                    var uiPasswordFormElement = (PasswordFormElement)dialogFormElement;
                                                    // The initial password comes from the model.
                                                    var uiPasswordBox = new PasswordBox
                                                    {
                                                        Password = uiPasswordFormElement.Password,
                                                        Margin = new Thickness(5, 1, 5, 1),
                                                        Width = uiElementWidth,
                                                        HorizontalAlignment = HorizontalAlignment.Stretch,
                                                        VerticalAlignment = VerticalAlignment.Center,
                                                        VerticalContentAlignment = VerticalAlignment.Center,
                                                    };


                                                    // The model receives the entered password only when
                                                    // the box loses focus.
                                                    uiPasswordBox.LostFocus += delegate(object sender, RoutedEventArgs args)
                                                    {
                                                        ((PasswordFormElement)DialogFormElements[dialogFormElementName]).Password = ((PasswordBox)sender).Password;
                                                    };

                                                    // Placed in the editor column of its row.
                                                    Grid.SetRow(uiPasswordBox, i);
                                                    Grid.SetColumn(uiPasswordBox, 1);
                                                    grid.Children.Add(uiPasswordBox);
                                                    // Lets callers reach the PasswordBox by key.
                                                    DialogFormUiElements.Add(dialogFormElementName, uiPasswordBox);
                                                }

                                                if (dialogFormElement.GetType() == typeof (CheckBoxFormElement))
                                                {
                                                    var uiCheckBoxFormElement = (CheckBoxFormElement) dialogFormElement;
                                                    // Both IsChecked and the model's Checked are bool?,
                                                    // so the value passes through without conversion.
                                                    var uiCheckBox = new CheckBox
                                                                         {
                                                                             IsChecked = uiCheckBoxFormElement.Checked,
                                                                             Margin = new Thickness(5, 1, 5, 1),
                                                                             Width = uiElementWidth,
                                                                             HorizontalAlignment = HorizontalAlignment.Stretch,
                                                                             VerticalAlignment = VerticalAlignment.Center,
                                                                             VerticalContentAlignment = VerticalAlignment.Center,
                                                                         };

                                                    // Runs when the checkbox loses focus, as for the
                                                    // other editors.
                                                    uiCheckBox.LostFocus += delegate(object sender, RoutedEventArgs args)
                                                                                {
                                                                                    // Kept nullable so an indeterminate state, if the
                                                                                    // box reaches one, is stored as null.
                                                                                    bool? isChecked = ((CheckBox)sender).IsChecked;
                                                                                    ((CheckBoxFormElement)DialogFormElements[dialogFormElementName]).Checked = isChecked;
                                                                                };

                                                    // Placed in the editor column of its row.
                                                    Grid.SetRow(uiCheckBox, i);
                                                    Grid.SetColumn(uiCheckBox, 1);
                                                    grid.Children.Add(uiCheckBox);
                                                    // Lets callers reach the CheckBox by key.
                                                    DialogFormUiElements.Add(dialogFormElementName, uiCheckBox);
                                                }

                                                if (dialogFormElement.GetType() == typeof (ComboboxFormElement))
                                                {
                                                    var uiComboboxFormElement = (ComboboxFormElement) dialogFormElement;
                                                    // IsTextEditable is false, so the user can only pick
                                                    // from ItemsSource and cannot type free text. The
                                                    // model's SelectedItem seeds EditValue.
                                                    var uiCombobox = new ComboBoxEdit
                                                                         {
                                                                             ItemsSource = uiComboboxFormElement.ItemSource,
                                                                             DisplayMember = uiComboboxFormElement.DisplayMember,
                                                                             ValueMember = uiComboboxFormElement.ValueMember,
                                                                             EditValue = uiComboboxFormElement.SelectedItem,
                                                                             Margin = new Thickness(5, 1, 5, 1),
                                                                             IsTextEditable = false,
                                                                             Width = uiElementWidth,
                                                                             HorizontalAlignment = HorizontalAlignment.Stretch,
                                                                             VerticalAlignment = VerticalAlignment.Center,
                                                                             VerticalContentAlignment = VerticalAlignment.Center,                                                                             
                                                                         };

                                                    // Places the DevExpress null-value button in the
                                                    // edit box, letting the user clear the selection.
                                                    if (uiComboboxFormElement.EnableClearValue)
                                                    {
                                                        uiCombobox.NullValueButtonPlacement = EditorPlacement.EditBox;
                                                    }

                                                    // Stores the editor's EditValue, which may be null
                                                    // after a clear, as the model's SelectedItem.
                                                    uiCombobox.LostFocus += delegate(object sender, RoutedEventArgs args)
                                                                                {
                                                                                    // EditValue is read at the moment focus leaves the
                                                                                    // editor.
                                                                                    object selectedItem = ((ComboBoxEdit)sender).EditValue;
                                                                                    ((ComboboxFormElement)DialogFormElements[dialogFormElementName]).SelectedItem = selectedItem;
                                                                                };

                                                    // Placed in the editor column of its row.
                                                    Grid.SetRow(uiCombobox, i);
                                                    Grid.SetColumn(uiCombobox, 1);
                                                    grid.Children.Add(uiCombobox);
                                                    // Lets callers reach the ComboBoxEdit by key.
                                                    DialogFormUiElements.Add(dialogFormElementName, uiCombobox);
                                                }

                                                if (dialogFormElement.GetType() == typeof(RadioGroupFormElement))
                                                {
                                                    var uiRadioGroupFormElement = (RadioGroupFormElement)dialogFormElement;
                                                    // A ListBoxEdit with radio style settings shows the
                                                    // items as a radio group; the single choice goes in
                                                    // and comes back out through EditValue.
                                                    var uiRadioGroup = new ListBoxEdit
                                                                           {
                                                                               ItemsSource = uiRadioGroupFormElement.ItemSource,
                                                                               DisplayMember = uiRadioGroupFormElement.DisplayMember,
                                                                               ValueMember = uiRadioGroupFormElement.ValueMember,
                                                                               EditValue = uiRadioGroupFormElement.SelectedItem,
                                                                               Margin = new Thickness(5, 1, 5, 1),
                                                                               Width = uiElementWidth,
                                                                               HorizontalAlignment = HorizontalAlignment.Stretch,
                                                                               VerticalAlignment = VerticalAlignment.Center,
                                                                               VerticalContentAlignment = VerticalAlignment.Center,
                                                                               StyleSettings = new RadioListBoxEditStyleSettings()
                                                                           };

                                                    // Write-back happens on LostFocus, like the other
                                                    // editors.
                                                    uiRadioGroup.LostFocus += delegate(object sender, RoutedEventArgs args)
                                                                                  {
                                                                                      // EditValue holds the chosen radio item.
                                                                                      var selectedItem = ((ListBoxEdit)sender).EditValue;
                                                                                      ((RadioGroupFormElement)DialogFormElements[dialogFormElementName]).SelectedItem = selectedItem;
                                                                                  };

                                                    // Placed in the editor column of its row.
                                                    Grid.SetRow(uiRadioGroup, i);
                                                    Grid.SetColumn(uiRadioGroup, 1);
                                                    grid.Children.Add(uiRadioGroup);
                                                    // Lets callers reach the ListBoxEdit by key.
                                                    DialogFormUiElements.Add(dialogFormElementName, uiRadioGroup);
                                                }

                                                if (dialogFormElement.GetType() == typeof(CheckListBoxFormElement))
                                                {
                                                    var uiCheckListBoxFormElement = (CheckListBoxFormElement)dialogFormElement;
                                                    // The same ListBoxEdit with checked-list style
                                                    // settings; the model's SelectedItems seeds
                                                    // EditValue.
                                                    var uiCheckListBox = new ListBoxEdit
                                                    {
                                                        ItemsSource = uiCheckListBoxFormElement.ItemSource,
                                                        DisplayMember = uiCheckListBoxFormElement.DisplayMember,
                                                        ValueMember = uiCheckListBoxFormElement.ValueMember,
                                                        EditValue = uiCheckListBoxFormElement.SelectedItems,
                                                        Margin = new Thickness(5, 1, 5, 1),
                                                        Width = uiElementWidth,
                                                        HorizontalAlignment = HorizontalAlignment.Stretch,
                                                        VerticalAlignment = VerticalAlignment.Center,
                                                        VerticalContentAlignment = VerticalAlignment.Center,
                                                        StyleSettings = new CheckedListBoxEditStyleSettings()
                                                    };

                                                    // Reads SelectedItems rather than EditValue, and
                                                    // copies them with ToList so the model gets its own
                                                    // List instead of the control's collection.
                                                    uiCheckListBox.LostFocus += delegate(object sender, RoutedEventArgs args)
                                                    {
                                                                                    // The collection reflects every item checked at the
                                                                                    // moment focus leaves the list.
                                                                                    ObservableCollection<object> selectedItems = ((ListBoxEdit)sender).SelectedItems;
                                                        ((CheckListBoxFormElement)DialogFormElements[dialogFormElementName]).SelectedItems = selectedItems.ToList();
                                                    };

                                                    // Placed in the editor column of its row.
                                                    Grid.SetRow(uiCheckListBox, i);
                                                    Grid.SetColumn(uiCheckListBox, 1);
                                                    grid.Children.Add(uiCheckListBox);
                                                    // Lets callers reach the checked ListBoxEdit by key.
                                                    DialogFormUiElements.Add(dialogFormElementName, uiCheckListBox);
                                                }
                                            }

                                            // Hands the finished grid to the newly created window.
                                            _dialog.Content = grid;
                                        });

            // Each call creates a new window with an OK button. It is centered on the screen,
            // shows an icon, and sizes itself to the grid unless a size is fixed below.
            _dialog = new DXDialog(Title, DialogButtons.Ok)
                          {
                              WindowStartupLocation = WindowStartupLocation.CenterScreen,
                              ShowIcon = true,
                              SizeToContent = SizeToContent.WidthAndHeight
                          };
            // Applied only when a height was given to the constructor.
            if (_height != null)
            {
                _dialog.Height =(double) _height;
            }
            // Applied only when a width was given to the constructor.
            if (_width != null)
            {
                _dialog.Width = (double)_width;
            }
            // Runs the layout synchronously; when it returns, Dialog and DialogFormUiElements
            // refer to the same set of controls.
            createGrid();

        }
    }
}
