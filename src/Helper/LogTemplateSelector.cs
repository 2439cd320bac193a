/*
 * Chooses the data template for a log entry row by its type. NeutralTemplate is used for a null
 * item and for any type not listed.
 */
using System.Windows;
using System.Windows.Controls;

namespace DevexpressGenericDialogs.Helper;

public class LogTemplateSelector : DataTemplateSelector
{
    public DataTemplate NeutralTemplate { get; set; }

    public DataTemplate DebugTemplate { get; set; }

    public DataTemplate ErrorTemplate { get; set; }

    public DataTemplate SuccessTemplate { get; set; }

    public DataTemplate WarningTemplate { get; set; }

    public override DataTemplate SelectTemplate(object item, DependencyObject container)
    {
        // The item must be a LogEntry or null. The null-conditional gives no type for null, which
        // falls through to the neutral template.
        LogType? logType = ((LogEntry)item)?.Type;

        if (logType.HasValue)
            switch (logType.Value)
            {
                case LogType.Error:
                    return ErrorTemplate;
                case LogType.Warning:
                    return WarningTemplate;
                case LogType.Success:
                    return SuccessTemplate;
                case LogType.Neutral:
                    return NeutralTemplate;
                case LogType.Debug:
                    return DebugTemplate;
            }

        return NeutralTemplate;
    }
}
