/*
 * Shows an exception in a dialog with a title, a description, a one-line summary of the innermost
 * exception and a full log of the exception chain. Both constructors go through Initialize, which
 * fills the controls and wires the buttons. The quit button raises QuitEvent or closes the window.
 * The save button, depending on SaveErrorReportType, raises SaveErrorReportEvent or writes the
 * log, the file at LogFilePath and subscriber data into an archive built with ApplicationName.
 * Those properties and subscriptions are read at click time, so they can be set after
 * construction.
 */
using System;
using System.Windows;
using DevexpressGenericDialogs.Helper;
using DevexpressGenericDialogs.Model;
using ArchiveHelper = DevexpressGenericDialogs.Model.ArchiveHelper;

namespace DevexpressGenericDialogs.Dialogs
{
    public partial class ExceptionDialog
    {
        /// <summary>
        /// Raised by the quit button instead of closing; a subscriber then decides whether the
        /// dialog closes.
        /// </summary>
        public delegate void Quit(DevExpress.Xpf.Core.DXWindow exceptionDialog);
        public event Quit QuitEvent;

        public delegate void SaveErrorReport(DevExpress.Xpf.Core.DXWindow exceptionDialog);
        public event SaveErrorReport SaveErrorReportEvent;

        /// <summary>
        /// Raised in SaveExceptionAndAdditionalData mode after the exception log and log file are
        /// written and before the archive is saved, so subscribers can add their own entries.
        /// </summary>
        public delegate void AddAditionalDataToCrashReport(ArchiveHelper archiveHelper);
        public event AddAditionalDataToCrashReport AddAditionalDataToCrashReportEvent;

        public string LogFilePath { get; set; } = null;
        public string ApplicationName { get; set; } = null;

        public string QuitButtonCustomName
        {
            set { QuitButton.Content = value; }
        }

        public string QuitButtonCustomText
        {
            set { QuitButton.Content = value; }
        }

        /// <summary>
        /// Maps the flag onto two modes: true hands saving to SaveErrorReportEvent, false hides the
        /// save button.
        /// </summary>
        public ExceptionDialog(Exception exception, bool saveErrorReportEnabled = true, string customTitle = null, string customDescription = null, Window owner = null)
        {
            Initialize(
                exception,
                saveErrorReportEnabled
                    ? SaveErrorReportType.DelegateErrorReportButton
                    : SaveErrorReportType.NoErrorReportVisible,
                customTitle,
                customDescription,
                owner);
        }

        public ExceptionDialog(Exception exception, SaveErrorReportType errorReportType, string customTitle = null, string customDescription = null, Window owner = null)
        {
            Initialize(exception, errorReportType, customTitle, customDescription, owner);
        }

        private void Initialize(Exception exception, SaveErrorReportType errorReportType, string customTitle, string customDescription, Window owner)
        {
            ShowIcon = false;
            Owner = owner;
            WindowStartupLocation = WindowStartupLocation.CenterScreen;

            InitializeComponent();

            // Null keeps the title and description from the XAML; an empty string still replaces
            // them.
            if (customTitle != null)
            {
                Title = customTitle;
            }

            if (customDescription != null)
            {
                ExceptionText.Text = customDescription;
            }

            // The summary names only the innermost exception: a wrapper around an IOException
            // shows the IOException.
            Exception ex = exception;
            while (ex.InnerException != null)
            {
                ex = ex.InnerException;
            }

            var text = $"{ex.GetType()} {ex.Message}";
            // Over 200 characters, the label shows the Truncate(200) text and the full text moves
            // to a WordWrap(100) tooltip; otherwise there is no tooltip.
            if (text.Length > 200)
            {
                ExceptionDetails.Text = text.Truncate(200);
                ExceptionDetails.ToolTip = text.WordWrap(100);
            }
            else
            {
                ExceptionDetails.Text = $"{ex.GetType()} {ex.Message}";
            }

            // With a subscriber, the click only raises QuitEvent and the window stays open unless
            // the subscriber closes it.
            QuitButton.Click += (sender, args) =>
            {
                if (QuitEvent != null)
                {
                    QuitEvent.Invoke(this);
                }
                else
                {
                    this.Close();
                }
            };

            // Hidden, unlike Collapsed, keeps the button's layout space. NoErrorReportVisible
            // reaches the default case, so no click handler is attached.
            SaveError.Visibility = errorReportType == SaveErrorReportType.NoErrorReportVisible ? Visibility.Hidden : Visibility.Visible;
            switch (errorReportType)
            {
                case SaveErrorReportType.DelegateErrorReportButton:
                    SaveError.Click += (sender, args) => SaveErrorReportEvent?.Invoke(this);
                    break;

                case SaveErrorReportType.SaveExceptionAsErrorReport:
                    SaveError.Click += (sender, args) => SaveExceptionInZip(exception);
                    break;

                case SaveErrorReportType.SaveExceptionAndAdditionalData:
                    // The event's current delegate is read at click time, so subscribers added
                    // after construction are included.
                    SaveError.Click += (sender, args) => SaveExceptionInZip(exception, AddAditionalDataToCrashReportEvent);
                    break;

                default:
                    break;
            }

            // Unlike the summary, the log covers the outer exception and every inner one.
            ExceptionLog.AppendText(GetExceptionLog(exception));

            // An implicit Paragraph style in the log's resources gives each paragraph a 2-unit
            // margin.
            var style = new Style(typeof(System.Windows.Documents.Paragraph));
            style.Setters.Add(new Setter(System.Windows.Documents.Block.MarginProperty, new Thickness(2)));
            ExceptionLog.Resources.Add(typeof(System.Windows.Documents.Paragraph), style);
        }

        /// <summary>
        /// Builds one block per exception, outermost first, each with a header, message, stack
        /// trace and three line breaks. An exception with one inner exception gives an Exception
        /// block, then an Inner Exception block.
        /// </summary>
        private string GetExceptionLog(Exception exception)
        {
            var exceptionText = $"----------Exception {exception.GetType()}----------" +
                                "\nMessage:  " + exception.Message +
                                "\nStacktrace:\n" + exception.StackTrace +
                                "\n\n\n";

            Exception ex = exception;
            while (ex.InnerException != null)
            {
                ex = ex.InnerException;
                exceptionText +=
                    $"----------Inner Exception {ex.GetType()}----------" +
                    "\nMessage:  " + ex.Message +
                    "\nStacktrace:\n" + ex.StackTrace +
                    "\n\n\n";
            }

            return exceptionText;
        }

        /// <summary>
        /// Writes the exception log, then the log file, then subscriber data, and then saves; the
        /// using block disposes the helper even if a step throws.
        /// </summary>
        private void SaveExceptionInZip(Exception exception, AddAditionalDataToCrashReport addAditionalDataToCrashReport = null)
        {
            using (var archiveHelper = new ArchiveHelper(ApplicationName))
            {           
                archiveHelper.PutTextfileInArchive(GetExceptionLog(exception), "Exception");
                // The application's log file goes in too, when one is set; an unreadable one is noted
                // in the report's Log.txt.
                if (LogFilePath != null) archiveHelper.PutFileInArchive(LogFilePath);

                addAditionalDataToCrashReport?.Invoke(archiveHelper);

                archiveHelper.CloseAndSaveArchive(true);
            }
        }
    }
}
