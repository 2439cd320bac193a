/*
 * Keeps an in-memory list of typed, timestamped log entries and renders it either as colour-tagged
 * display text or as plain lines for a log file. Both renderers take an optional type filter, and
 * passing no types selects every entry.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace DevexpressGenericDialogs.Helper;

public class LogHelper
{
    public List<LogEntry> LogEntries { get; set; }

    public LogHelper()
    {
        LogEntries = new();
    }

    public void AddLog(string message, LogType type = LogType.Neutral)
    {
        LogEntries.Add(new LogEntry { Message = message, TimeStamp = DateTime.Now, Type = type });
    }

    public void ClearLog()
    {
        // A new list is assigned rather than the old one cleared, so a list reference taken
        // earlier keeps its old entries.
        LogEntries = new();
    }

    public string GetLogEntries(bool timeStamps = false, params LogType[] logTypeFilter)
    {
        List<LogEntry> logEntries = LogEntries.Where(x => !logTypeFilter.Any() || logTypeFilter.Contains(x.Type))
            .ToList();
        List<string> logMessages = new();
        logEntries.ForEach(x =>
        {
            string message = "";
            if (timeStamps)
            {
                // The "g" format gives the culture's short date and short time.
                message += x.TimeStamp.ToString("g") + ": ";
            }

            // Error is tagged red, Success green and Debug gray. Warning and Neutral stay plain,
            // and a null message adds nothing.
            switch (x.Type)
            {
                case LogType.Error:
                    message += x.Message?.SetTextcolorRed();
                    break;
                case LogType.Success:
                    message += x.Message?.SetTextcolorGreen();
                    break;
                case LogType.Debug:
                    message += x.Message?.SetTextcolorGray();
                    break;
                case LogType.Warning:
                case LogType.Neutral:
                    message += x.Message;
                    break;
            }

            logMessages.Add(message);
        });

        return string.Join("\n", logMessages);
    }

    public string GetLogEntriesForLogFile(params LogType[] logTypeFilter)
    {
        List<LogEntry> logEntries = LogEntries.Where(x => !logTypeFilter.Any() || logTypeFilter.Contains(x.Type))
            .ToList();
        List<string> logMessages = new();
        logEntries.ForEach(x =>
        {
            string message = "";

            // Each line reads "yyyy-MM-dd HH:mm:ss.fff | Type | message", and lines are joined
            // with "\n".
            message += x.TimeStamp.ToString("yyyy-MM-dd HH:mm:ss.fff") + " | ";

            message += (x.Type.ToString()) + " | ";

            message += x.Message;

            logMessages.Add(message);
        });

        return string.Join("\n", logMessages);
    }
}
