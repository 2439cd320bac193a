using System;
using System.Collections.Generic;
using System.Windows;
using DevexpressGenericDialogs.Dialogs;
using DevexpressGenericDialogs.Model;

namespace DevexpressGenericDialogs.Example
{
    /// <summary>
    /// A form with two custom buttons, a message box with what was entered, and the exception dialog
    /// that saves a crash report.
    /// </summary>
    public static class Program
    {
        [STAThread]
        public static void Main()
        {
            // The application serves the pack URIs; the dialogs are shown one after another.
            Application application = new() { ShutdownMode = ShutdownMode.OnExplicitShutdown };

            FormDialog form = new("Example", "Enter a name, a colour and a day.");
            TextBoxFormElement name = form.AddTextbox("Name", "Ada");
            ComboboxFormElement colour = form.AddCombobox("Colour", new List<object> { "Red", "Green", "Blue" }, "Green");
            DatepickerFormElement day = form.AddDatePicker("Day", DatePickerType.Date, DateTime.Today);
            FormDialogResult result = form.ShowDialogCustomButtons(
                new ButtonDefinition { Text = "Clear name", CloseOnClick = false, Action = () => name.TextEdit.Text = string.Empty },
                new ButtonDefinition { Text = "Apply", ReturnValue = FormDialogResult.Apply, DialogResult = true });

            string entered = $"{result}: {name.Text}, {colour.SelectedItem}, {day.DateTime:d}";
            new DialogWithCustomButtons(entered, "Entered", new CustomButton("OK", window => window.Close(), ButtonTpe.Enter)).ShowDialog();

            try
            {
                throw new InvalidOperationException("Something went wrong.", new TimeoutException("The inner cause."));
            }
            catch (Exception exception)
            {
                new ExceptionDialog(exception, SaveErrorReportType.SaveExceptionAsErrorReport) { ApplicationName = "DevexpressGenericDialogs.Example" }.ShowDialog();
            }
            application.Shutdown();
        }
    }
}
