/*
 * A themed dialog window that shows a message above a row of buttons built from CustomButton
 * descriptions. The three constructors chain: the owner overload sets Owner after the image
 * overload, which first runs the base constructor that fills in the text and buttons and then
 * chooses an icon.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using DevExpress.Xpf.Core;

namespace DevexpressGenericDialogs.Dialogs;

public partial class DialogWithCustomButtons : ThemedWindow
{
    public DialogWithCustomButtons(string message, string title = null, params CustomButton[] buttons)
    {
        InitializeComponent();
        Title = title;
        MessageTextBox.Text = message;
        // Buttons are added to the panel in the reverse of the array order.
        foreach (CustomButton customButton in buttons.Reverse())
        {
            Button myButton = new()
            {
                Content = customButton.Text, Margin = new(10, 0, 0, 0), IsTabStop = true, MinWidth = 75
            };
            switch (customButton.ButtonTpe)
            {
                case ButtonTpe.Default:
                    break;

                // Enter maps to IsDefault and Cancel to IsCancel, so WPF can click these buttons
                // on Enter or Escape within the window.
                case ButtonTpe.Enter:
                    myButton.IsDefault = true;
                    break;

                case ButtonTpe.Cancel:
                    myButton.IsCancel = true;
                    break;

                default:
                    throw new ArgumentOutOfRangeException();
            }

            myButton.Click += (sender, args) => { customButton.Action(this); };
            // Enter or Space on the focused button runs the action here, and Handled is set so the
            // key press goes no further.
            myButton.PreviewKeyDown += (sender, args) =>
            {
                if (args.Key == Key.Enter || args.Key == Key.Space)
                {
                    customButton.Action(this);
                    args.Handled = true;
                }
            };

            ButtonStackPanel.Children.Add(myButton);
        }
    }

    public DialogWithCustomButtons(string message, string title = null, MessageBoxImage? image = null,
        params CustomButton[] buttons) : this(message, title, buttons)
    {
        // A null image leaves DialogImage as the XAML sets it. MessageBoxImage.None returns before
        // any image is loaded.
        if (image != null)
        {
            string imageBase = "pack://application:,,,/DevExpress.Xpf.Core.v20.2;component/Core/Window/Icons/";
            string imagePath = string.Empty;
            if (image != null)
            {
                switch (image.GetValueOrDefault())
                {
                    case MessageBoxImage.None:
                        return;
                    // Error and Stop share Hand's value, Warning shares Exclamation's and
                    // Information shares Asterisk's, so those names land on the same icons.
                    case MessageBoxImage.Hand:
                        imagePath = "Error_48x48.png";
                        break;
                    case MessageBoxImage.Question:
                        imagePath = "Question_48x48.png";
                        break;
                    case MessageBoxImage.Exclamation:
                        imagePath = "Warning_48x48.png";
                        break;
                    case MessageBoxImage.Asterisk:
                        imagePath = "Information_48x48.png";
                        break;
                }
            }

            // The icon is loaded through a pack URI from the DevExpress core assembly's resources.
            string imgString = imageBase + imagePath;
            DialogImage.Source = (ImageSource)new ImageSourceConverter().ConvertFromString(imgString);

            DialogImage.Visibility = Visibility.Visible;
        }
    }
    
    public DialogWithCustomButtons(string message, string title = null, MessageBoxImage? image = null, Window owner = null,
        params CustomButton[] buttons) : this(message, title, image, buttons)
    {
        Owner = owner;
    }
}
