/*
 * Shows log entries in a list that can be filtered by message text, type and an inclusive date
 * range. Either AddLogEntries overload stores the full set in AllEntries, converting
 * transfer-object entries through ConverterLogType. ApplyFilterAndBindEntries then builds the
 * filtered list and refills the bound LogEntries collection. Every filter control's change handler
 * reruns that same method over the entries last added.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Threading;
using DevexpressGenericDialogs.Helper;

namespace DevexpressGenericDialogs.Dialogs
{
    public partial class ExtendedLogDialog
    {
        /// <summary>
        /// AllEntries holds the unfiltered entries from the last AddLogEntries call; LogEntries is
        /// the filtered collection bound as DataContext and is only cleared and refilled.
        /// </summary>
        public List<LogEntry> AllEntries { get; set; }
        public ObservableCollection<LogEntry> LogEntries { get; set; }

        public ExtendedLogDialog(string title = null, string message = null, double? height = null, double? width = null, Window owner = null)
        {
            InitializeComponent();
            DataContext = LogEntries = new ObservableCollection<LogEntry>();
            // The type filter offers every LogType value.
            TypeComboboxEdit.ItemsSource = EnumHelper.GetValues<LogType>().ToList();
            if (!string.IsNullOrWhiteSpace(title))
            {
                Title = title;
            }

            // A null, empty or whitespace title or message keeps the XAML text.
            if (!string.IsNullOrWhiteSpace(message))
            {
                Header.Text = message;
            }

            if (height.HasValue)
            {
                Height = height.Value;
            }

            if (width.HasValue)
            {
                Width = width.Value;
            }

            // With an owner the dialog centers on it; otherwise it centers on the screen.
            if (owner != null)
            {
                Owner = owner;
                WindowStartupLocation = WindowStartupLocation.CenterOwner;
            }
            else
            {
                WindowStartupLocation = WindowStartupLocation.CenterScreen;
            }
        }

        /// <summary>
        /// Replaces the stored entries rather than appending. Null leaves AllEntries null, so the
        /// filter step returns early and the shown list keeps its old contents.
        /// </summary>
        public void AddLogEntries(IEnumerable<LogEntry> logEntries)
        {
            AllEntries = logEntries?.ToList();
            ApplyFilterAndBindEntries();
        }

        public void AddLogEntries(IEnumerable<EasDataTransfer.DTO.Common.LogEntry> logEntries)
        {
            // Each transfer entry is copied field by field, with its type mapped by
            // ConverterLogType.
            AllEntries = logEntries?.Select(x => new LogEntry
            {
                Message = x.Message,
                TimeStamp = x.Timestamp,
                Type = ConverterLogType(x.Type)
            }).ToList();
            ApplyFilterAndBindEntries();
        }

        private void ApplyFilterAndBindEntries()
        {
            if (AllEntries == null)
            {
                return;
            }

            // Filters are chained, so an entry must pass every active one; entries keep their
            // given order and are not sorted.
            var filteredAndSortedLogEntries = AllEntries.AsQueryable();

            if (!string.IsNullOrWhiteSpace(SearchFor.Text))
            {
                // Case-insensitive substring match; while search text is set, entries with empty
                // or whitespace messages are dropped.
                filteredAndSortedLogEntries = filteredAndSortedLogEntries.Where(x =>
                    !string.IsNullOrWhiteSpace(x.Message) && x.Message.ToLowerInvariant().Contains(SearchFor.Text.ToLowerInvariant()));
            }

            if (TypeComboboxEdit.SelectedItems != null && TypeComboboxEdit.SelectedItems.Any())
            {
                // An empty selection means no type filter; otherwise an entry's type must be among
                // the selected items.
                filteredAndSortedLogEntries =
                    filteredAndSortedLogEntries.Where(x => TypeComboboxEdit.SelectedItems.Select(y => (LogType?)y).Contains(x.Type));
            }

            if (DateFrom.EditValue != null)
            {
                // Both date bounds are inclusive: with From 10:00 and To 12:00, entries at exactly
                // 10:00 and 12:00 stay.
                filteredAndSortedLogEntries = filteredAndSortedLogEntries.Where(x => (DateTime?)DateFrom.EditValue <= x.TimeStamp);
            }

            if (DateTo.EditValue != null)
            {
                filteredAndSortedLogEntries = filteredAndSortedLogEntries.Where(x => (DateTime?)DateTo.EditValue >= x.TimeStamp);
            }

            // The query runs here on the calling thread and reads the control values at this
            // moment; only the refill is deferred.
            var logEntries = filteredAndSortedLogEntries?.ToList();

            // The list is filled at Background priority, so typing and other input are handled
            // before a large refill. The refill is queued from this thread, in the order of the
            // filter changes, so a later filter change queues a later refill, and the last one wins.
            Dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(() =>
            {
                LogEntries.Clear();
                if (logEntries?.Any() == true)
                {
                    logEntries.ForEach(x => LogEntries.Add(x));
                }
            }));
        }

        /// <summary>
        /// Maps the transfer type onto a smaller set: Custom and unknown values become Neutral, and
        /// FatalError and Error both become Error.
        /// </summary>
        private LogType ConverterLogType(EasDataTransfer.DTO.Common.LogEntry.LogType type)
        {
            switch (type)
            {
                case EasDataTransfer.DTO.Common.LogEntry.LogType.Debug:
                    return LogType.Debug;
                case EasDataTransfer.DTO.Common.LogEntry.LogType.Custom:
                    return LogType.Neutral;
                case EasDataTransfer.DTO.Common.LogEntry.LogType.Warning:
                    return LogType.Warning;
                case EasDataTransfer.DTO.Common.LogEntry.LogType.Error:
                    return LogType.Error;
                case EasDataTransfer.DTO.Common.LogEntry.LogType.FatalError:
                    return LogType.Error;
                case EasDataTransfer.DTO.Common.LogEntry.LogType.Success:
                    return LogType.Success;
                default:
                    return LogType.Neutral;
            }
        }

        /// <summary>
        /// Each filter handler reruns the whole filter over AllEntries.
        /// </summary>
        private void DateFrom_OnEditValueChanged(object sender, DevExpress.Xpf.Editors.EditValueChangedEventArgs e)
        {
            ApplyFilterAndBindEntries();
        }

        private void DateTo_OnEditValueChanged(object sender, DevExpress.Xpf.Editors.EditValueChangedEventArgs e)
        {
            ApplyFilterAndBindEntries();
        }

        /// <summary>
        /// This runs on every edit-value change, so the filter is reapplied on each keystroke.
        /// </summary>
        private void SearchFor_OnEditValueChanged(object sender, DevExpress.Xpf.Editors.EditValueChangedEventArgs editValueChangedEventArgs)
        {
            ApplyFilterAndBindEntries();
        }

        private void TypeComboboxEdit_OnEditValueChanged(object sender, DevExpress.Xpf.Editors.EditValueChangedEventArgs e)
        {
            ApplyFilterAndBindEntries();
        }
    }
}
