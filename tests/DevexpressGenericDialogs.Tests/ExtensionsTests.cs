/*
 * Tests the string and list extension methods: Truncate, WordWrap, the four SetTextcolor methods,
 * ConvertLogEntries over transfer-layer entries, and DeepClone. Each expected value spells out
 * where newlines and colour tags appear.
 */
using System;
using System.Collections.Generic;
using DevexpressGenericDialogs.Helper;
using Xunit;
using DtoLogEntry = EasDataTransfer.DTO.Common.LogEntry;

namespace DevexpressGenericDialogs.Tests;

public class ExtensionsTests
{
    /// <summary>
    /// WordWrap writes Environment.NewLine, so its expected values use it; the colour methods and
    /// ConvertLogEntries use a plain \n.
    /// </summary>
    private static readonly string NewLine = Environment.NewLine;

    [Fact]
    public void TruncateCutsLongTextAndMarksTheCut()
    {
        // Longer text keeps its first n characters followed by ..., so the result is three
        // characters longer than n.
        Assert.Equal("abc...", "abcdef".Truncate(3));
        Assert.Equal("abc", "abc".Truncate(3));
        Assert.Null(((string)null).Truncate(3));
    }

    [Fact]
    public void WordWrapBreaksAtWordsAndCutsWordsLongerThanTheWidth()
    {
        Assert.Equal($"hello{NewLine}world{NewLine}", "hello world".WordWrap(8));
        // A word wider than the limit is cut into pieces of that width, so 10 characters at width
        // 4 give 4, 4 and 2; every line, including the last, ends with a newline.
        Assert.Equal($"abcd{NewLine}efgh{NewLine}ij{NewLine}", "abcdefghij".WordWrap(4));
    }

    [Fact]
    public void WordWrapKeepsLineBreaksAndEmptyLines()
    {
        Assert.Equal($"one{NewLine}{NewLine}two{NewLine}", $"one{NewLine}{NewLine}two".WordWrap(10));
        // Width 0 returns the input unchanged, with no newline added.
        Assert.Equal("as is", "as is".WordWrap(0));
    }

    [Fact]
    public void ColourMethodsTagEveryLine()
    {
        // Each line gets the tag in front and the \n between lines is dropped; an empty string
        // gets no tag.
        Assert.Equal("<TextColourRed>a<TextColourRed>b", "a\nb".SetTextcolorRed());
        Assert.Equal("<TextColourGreen>a<TextColourGreen>b", "a\nb".SetTextcolorGreen());
        Assert.Equal("<TextColourGray>a<TextColourGray>b", "a\nb".SetTextcolorGray());
        Assert.Equal("<TextColourOrange>a<TextColourOrange>b", "a\nb".SetTextcolorOrange());
        Assert.Equal("", "".SetTextcolorRed());
    }

    [Fact]
    public void ConvertLogEntriesColoursTransferEntriesByType()
    {
        DateTime time = new(2024, 3, 5, 14, 7, 9);
        List<DtoLogEntry> entries = new()
        {
            new() { Type = DtoLogEntry.LogType.Neutral, Message = "n", Timestamp = time },
            new() { Type = DtoLogEntry.LogType.Warning, Message = "w", Timestamp = time },
            new() { Type = DtoLogEntry.LogType.Archived, Message = "a", Timestamp = time },
            new() { Type = DtoLogEntry.LogType.Critical, Message = "c", Timestamp = time },
            new() { Type = DtoLogEntry.LogType.Success, Message = "s", Timestamp = time },
            new() { Type = DtoLogEntry.LogType.Debug, Message = "d", Timestamp = time }
        };

        // Times print as HH:mm:ss; the Neutral line gets the gray tag, Archived orange, Critical
        // red and Success green, while the Warning and Debug lines get no tag.
        Assert.Equal(
            "<TextColourGray>14:07:09 n\n14:07:09 w\n<TextColourOrange>14:07:09 a\n<TextColourRed>14:07:09 c\n<TextColourGreen>14:07:09 s\n14:07:09 d",
            entries.ConvertLogEntries());
    }

    [Fact]
    public void DeepCloneGivesAnEqualSeparateCopy()
    {
        List<string> original = new() { "a", "b" };

        List<string> copy = original.DeepClone();

        Assert.Equal(original, copy);
        Assert.NotSame(original, copy);
    }
}
