/*
 * Checks how LogHelper renders its entries: tagged display text from GetLogEntries, with optional
 * timestamps and a type filter, plain lines from GetLogEntriesForLogFile, and what ClearLog does
 * to the list.
 */
using System;
using System.Collections.Generic;
using DevexpressGenericDialogs.Helper;
using Xunit;

namespace DevexpressGenericDialogs.Tests;

public class LogHelperTests
{
    /// <summary>
    /// The 42 milliseconds appear as .042 in the log-file format.
    /// </summary>
    private static readonly DateTime Time = new(2024, 3, 5, 14, 7, 9, 42);

    /// <summary>
    /// Adds entries directly to LogEntries, all with the same timestamp, so the expected values do
    /// not depend on the clock.
    /// </summary>
    private static LogHelper Log(params (LogType Type, string Message)[] entries)
    {
        LogHelper log = new();
        foreach ((LogType type, string message) in entries)
        {
            log.LogEntries.Add(new LogEntry { Type = type, Message = message, TimeStamp = Time });
        }
        return log;
    }

    [Fact]
    public void GetLogEntriesTagsEachEntryWithTheColourOfItsType()
    {
        LogHelper log = Log((LogType.Error, "e"), (LogType.Success, "s"), (LogType.Debug, "d"), (LogType.Neutral, "n"), (LogType.Warning, "w"));

        Assert.Equal("<TextColourRed>e\n<TextColourGreen>s\n<TextColourGray>d\nn\nw", log.GetLogEntries());
    }

    [Fact]
    public void GetLogEntriesFiltersByTypeAndPrefixesTimeStamps()
    {
        LogHelper log = Log((LogType.Error, "e"), (LogType.Neutral, "n"), (LogType.Warning, "w"));

        // Passing true puts the time in the culture's g format and a colon before each line, with
        // the colour tag after that prefix; only the listed types remain.
        Assert.Equal($"{Time:g}: <TextColourRed>e\n{Time:g}: w", log.GetLogEntries(true, LogType.Error, LogType.Warning));
    }

    [Fact]
    public void GetLogEntriesForLogFileWritesTimeTypeAndMessage()
    {
        LogHelper log = Log((LogType.Error, "broken"), (LogType.Success, "done"));

        Assert.Equal("2024-03-05 14:07:09.042 | Error | broken\n2024-03-05 14:07:09.042 | Success | done", log.GetLogEntriesForLogFile());
        Assert.Equal("2024-03-05 14:07:09.042 | Success | done", log.GetLogEntriesForLogFile(LogType.Success));
    }

    [Fact]
    public void ClearLogStartsANewListAndLeavesTheOldOneAlone()
    {
        LogHelper log = new();
        log.AddLog("first", LogType.Debug);
        List<LogEntry> before = log.LogEntries;

        // ClearLog assigns a new list instead of emptying the old one, so the reference taken
        // earlier still holds its entry.
        log.ClearLog();

        Assert.Empty(log.LogEntries);
        Assert.Equal(LogType.Debug, Assert.Single(before).Type);
        Assert.Equal("", log.GetLogEntries());
    }
}
