// Stand-in for EasDataTransfer.DTO.Common.LogEntry of the maker's EasDataTransfer library, which no
// registry serves: only the members the dialogs read.
using System;

namespace EasDataTransfer.DTO.Common
{
    /// <summary>
    /// One log line as the data-transfer layer hands it over.
    /// </summary>
    public class LogEntry
    {
        public enum LogType { Neutral, Debug, Custom, Warning, Archived, Error, Critical, FatalError, Success }

        public string Message { get; set; }

        public DateTime Timestamp { get; set; }

        public LogType Type { get; set; }
    }
}
