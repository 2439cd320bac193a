/*
 * Holds the settings for a form dialog: title, message, shared element width, label column width
 * (120 by default) and label alignment. Height and width overrides are optional and stay null
 * unless set.
 */
using System.Windows;
using DevexpressGenericDialogs.Interface;
using Microsoft.Win32;

namespace DevexpressGenericDialogs.Model
{
    public class FormDialogParameter
    {
        public string DialogTitle { get; set; }
        public string Message { get; set; }
        public int? ElementsWidth { get; set; }
        public double DescriptionWidth { get; set; } = 120;
        public double? OverwriteHeight { get; set; } = null;
        public double? OverwriteWidth { get; set; } = null;
        public TextAlignment LabelHorizontalAlignment { get; set; }
    }
}
