/*
 * Groups font settings for a dialog. Each member is a reference or a nullable value, so any of
 * them can be left null.
 */
using System.Windows;
using System.Windows.Media;

namespace DevexpressGenericDialogs.Model
{
    public class GenericDialogFont
    {
        public FontFamily FontFamily { get; set; }
        public double? FontSize { get; set; }
        public FontStretch? FontStretch { get; set; }
        public FontStyle? FontStyle { get; set; }
        public FontWeight? FontWeight { get; set; }
    }
}
