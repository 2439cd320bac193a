/*
 * Shows a DevExpress message box with one built-in button relabelled for copying, and puts the
 * message on the clipboard when that button is chosen. The label comes from swapping the global
 * localizer for CopyButtonMessageBoxLocalizer just before the box opens and restoring a default
 * one right after it closes.
 */
using System;
using System.Windows;
using DevExpress.Utils.Localization;
using DevExpress.Xpf.Core;

namespace DevexpressGenericDialogs.Dialogs;

public class CopyButtonMessageBoxLocalizer : DXMessageBoxLocalizer
{
    private readonly string _copyText;
    private readonly DXMessageBoxStringId _replaceButtonId;

    public CopyButtonMessageBoxLocalizer(string copyText, DXMessageBoxStringId replaceButtonId)
    {
        _copyText = copyText;
        _replaceButtonId = replaceButtonId;
    }

    protected override void PopulateStringTable()
    {
        base.PopulateStringTable();
        AddString(_replaceButtonId, _copyText);
    }
}

public static class CopyButtonMessageBox
{
    [Obsolete("Bitte FormDialog mit CustomButtons verwenden")]
    public static MessageBoxResult Show(string messageBoxText, string caption = "Copy",
        string copyButtonText = "Copy",
        DXMessageBoxStringId copyButtonReplaceId = DXMessageBoxStringId.Cancel, MessageBoxButton buttons = MessageBoxButton.OKCancel, MessageBoxImage icon = MessageBoxImage.Asterisk)
    {
        XtraLocalizer<DXMessageBoxStringId>.Active = new CopyButtonMessageBoxLocalizer(copyButtonText,
            copyButtonReplaceId);
        MessageBoxResult result = DXMessageBox.Show(messageBoxText, caption, buttons, icon);
        XtraLocalizer<DXMessageBoxStringId>.Active = new DXMessageBoxLocalizer();
        // The result and the string id are matched by name, ignoring case. With the defaults, the
        // relabelled Cancel button returns Cancel and so triggers the copy.
        if(result.ToString().Equals(copyButtonReplaceId.ToString(), StringComparison.OrdinalIgnoreCase))
        {
            Clipboard.SetText(messageBoxText);
        }
        return result;
    }
}
