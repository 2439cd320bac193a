using System;

namespace DevexpressGenericDialogs.Helper;

/// <summary>
/// One log line. AddLog in LogHelper stamps it with local time when it is created.
/// </summary>
public class LogEntry

{
    public LogType Type { get; set; }

    /// <summary>
    /// Log-Message
    /// </summary>
    public string Message { get; set; }

    /// <summary>
    /// Timestamp of the Log
    /// </summary>
    public DateTime TimeStamp { get; set; }
}
