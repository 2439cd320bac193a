/*
 * Describes one dialog button: its label, the action run with the dialog window, and whether it
 * acts as the Enter or Escape button.
 */
using System;
using System.Windows;

namespace DevexpressGenericDialogs.Dialogs;

public class CustomButton
{
    public Action<Window> Action { get; set; }

    public string Text { get; set; }

    public ButtonTpe ButtonTpe { get; set; }

    public CustomButton(string text, Action<Window> action, ButtonTpe buttonTpe = ButtonTpe.Default)
    {
        Text = text;
        Action = action;
        ButtonTpe = buttonTpe;
    }
}
