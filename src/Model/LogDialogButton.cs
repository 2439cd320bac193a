/*
 * Describes a button for a log dialog: its text, visibility, optional width and height, a
 * right-alignment flag and a click callback. Every constructor argument is optional. So new
 * LogDialogButton() gives a visible button with null text, no callback, no size and RightAllign
 * false.
 */
using System.Windows;

namespace DevexpressGenericDialogs.Model
{
    public class LogDialogButton
    {
        public bool Visible { get; set; }
        public string ButtonText { get; set; }
        public double? Width { get; set; } = null;
        public double? Height { get; set; } = null;
        public bool RightAllign { get; set; } = false;

        public delegate void OnClickDelegate();
        public OnClickDelegate OnClick { get; set; }

        public LogDialogButton(string buttonText = null, bool visible = true, OnClickDelegate onClick = null, double? width = null, double? height = null, bool rightAllign = false)
        {
            this.Width = width;
            this.Height = height;
            this.RightAllign = rightAllign;
            ButtonText = buttonText;
            Visible = visible;
            OnClick = onClick;
        }
    }
}
