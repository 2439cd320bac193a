/*
 * Extension helpers used by the dialogs: string truncation and word wrapping, per-line colour tags
 * read by a log display, conversion of transfer log entries to tagged text, deep cloning through
 * binary serialization, and measuring a flow layout. WordWrap relies on the private BreakLine to
 * pick where a line that is too long gets cut.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text;
using EasDataTransfer.DTO.Common;
using DevexpressGenericDialogs.Dialogs;
using DevexpressGenericDialogs.Model;
using DevExpress.Xpf.LayoutControl;

namespace DevexpressGenericDialogs.Helper;

public static class Extensions
{
    public static string Truncate(this string value, int maxLength)
    {
        if (string.IsNullOrEmpty(value))
        {
            return value;
        }
        // Null or empty text comes back as it is. Longer text is cut to maxLength and gains "...",
        // so the result can be three characters longer: ("abcdef", 3) gives "abc...".
        return value.Length > maxLength ? value.Substring(0, maxLength) + "..." : value;
    }

    public static string WordWrap(this string message, int width)
    {
        // A width below 1 turns wrapping off and returns the message unchanged.
        if (width < 1)
        {
            return message;
        }
        int pos;
        int next;
        StringBuilder sb = new();
        // Each pass handles one source line, up to the next Environment.NewLine. Empty source
        // lines come out as blank lines.
        for (pos = 0; pos < message.Length; pos = next)
        {
            int eol = message.IndexOf(Environment.NewLine, pos, StringComparison.Ordinal);
            if (eol == -1)
            {
                next = eol = message.Length;
            }
            else
            {
                next = eol + Environment.NewLine.Length;
            }
            if (eol > pos)
            {
                do
                {
                    int len = eol - pos;
                    if (len > width)
                    {
                        len = BreakLine(message, pos, width);
                    }
                    sb.Append(message, pos, len);
                    sb.Append(Environment.NewLine);
                    pos += len;
                    // Whitespace at the break is dropped so the next output line starts on a word.
                    // For "aaa bbb ccc" at width 5 the output is "aaa", "bbb" and "ccc", each
                    // followed by a newline, the last one included.
                    while (pos < eol && char.IsWhiteSpace(message[pos]))
                    {
                        pos++;
                    }
                }
                while (eol > pos);
            }
            else
            {
                sb.Append(Environment.NewLine);
            }
        }
        return sb.ToString();
    }

    public static T DeepClone<T>(this T input)
    {
        using MemoryStream memoryStream = new();
        BinaryFormatter binaryFormatter = new();
        binaryFormatter.Serialize(memoryStream, input);
        // The stream is rewound so deserialization reads from the start. T's object graph must be
        // serializable by BinaryFormatter.
        memoryStream.Position = 0;
        return (T)binaryFormatter.Deserialize(memoryStream);
    }

    /// <summary>
    /// Prepends "&lt;TextColourRed&gt;" to each line of the string
    /// </summary>
    public static string SetTextcolorRed(this string log)
    {
        string taggedLog = "";
        using System.IO.StringReader logString = new(log);
        string line;
        // Every line gets the tag and the lines are joined with nothing between them, so "a" and
        // "b" on two lines give "<TextColourRed>a<TextColourRed>b". Empty input gives an empty
        // string.
        while ((line = logString.ReadLine()) != null)
        {
            taggedLog += "<TextColourRed>" + line;
        }

        return taggedLog;
    }

    /// <summary>
    /// Prepends "&lt;TextColourGreen&gt;" to each line of the string
    /// </summary>
    public static string SetTextcolorGreen(this string log)
    {
        string taggedLog = "";
        using System.IO.StringReader logString = new(log);
        string line;
        while ((line = logString.ReadLine()) != null)
        {
            taggedLog += "<TextColourGreen>" + line;
        }

        return taggedLog;
    }

    /// <summary>
    /// Prepends "&lt;TextColourGray&gt;" to each line of the string
    /// </summary>
    public static string SetTextcolorGray(this string log)
    {
        string taggedLog = "";
        using System.IO.StringReader logString = new(log);
        string line;
        while ((line = logString.ReadLine()) != null)
        {
            taggedLog += "<TextColourGray>" + line;
        }

        return taggedLog;
    }

    /// <summary>
    /// Prepends "&lt;TextColourOrange&gt;" to each line of the string
    /// </summary>
    public static string SetTextcolorOrange(this string log)
    {
        string taggedLog = "";
        using System.IO.StringReader logString = new(log);
        string line;
        while ((line = logString.ReadLine()) != null)
        {
            taggedLog += "<TextColourOrange>" + line;
        }

        return taggedLog;
    }

    /// <summary>
    /// Converts Loggentrys in a string
    /// </summary>
    public static string ConvertLogEntries(this List<EasDataTransfer.DTO.Common.LogEntry> log)
    {
        // Each entry becomes "HH:mm:ss message". Neutral is tagged gray, Archived orange, Error
        // and Critical red and Success green, while Warning and any other type stay untagged.
        // Entries are joined with "\n".
        IEnumerable<string> logString = log.Select(x =>
            {
                return x.Type switch
                {
                    EasDataTransfer.DTO.Common.LogEntry.LogType.Neutral => SetTextcolorGray($"{x.Timestamp:HH:mm:ss} {x.Message}"),
                    EasDataTransfer.DTO.Common.LogEntry.LogType.Warning => $"{x.Timestamp:HH:mm:ss} {x.Message}",
                    EasDataTransfer.DTO.Common.LogEntry.LogType.Archived => SetTextcolorOrange($"{x.Timestamp:HH:mm:ss} {x.Message}"),
                    EasDataTransfer.DTO.Common.LogEntry.LogType.Error => SetTextcolorRed($"{x.Timestamp:HH:mm:ss} {x.Message}"),
                    EasDataTransfer.DTO.Common.LogEntry.LogType.Critical => SetTextcolorRed($"{x.Timestamp:HH:mm:ss} {x.Message}"),
                    EasDataTransfer.DTO.Common.LogEntry.LogType.Success => SetTextcolorGreen($"{x.Timestamp:HH:mm:ss} {x.Message}"),
                    _ => $"{x.Timestamp:HH:mm:ss} {x.Message}",
                };
            }
        );
        return string.Join("\n", logString);
    }

    /// <summary>
    /// Lays the window out in the size it has just been given and returns the width and height the
    /// flow layout's items take in it, not the size the layout had before.
    /// </summary>
    public static WindowSize GetSize(this FlowLayoutControl flowLayout)
    {
        flowLayout.UpdateLayout();
        return new WindowSize(flowLayout.DesiredSize.Width, flowLayout.DesiredSize.Height);
    }

    private static int BreakLine(string text, int pos, int max)
    {
        // Searches back from the last character that fits until it finds whitespace, then backs
        // over that whitespace run and returns the length before it. With no whitespace, the line
        // is hard-cut at max. A window of only whitespace returns 0, and the caller's whitespace
        // skip then moves past it.
        int i = max - 1;
        while (i >= 0 && !char.IsWhiteSpace(text[pos + i]))
        {
            i--;
        }
        if (i >= 0)
        {
            while (i >= 0 && char.IsWhiteSpace(text[pos + i]))
            {
                i--;
            }
            return i + 1;
        }
        return max;
    }
    
}
