/*
 * Shows a modal message box with a caption, text and an optional icon. Show builds the dialog,
 * fills its named parts and returns DXDialog's ShowDialog result for the chosen buttons, which
 * default to OK and Cancel.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using DevExpress.Xpf.Core;

namespace DevexpressGenericDialogs.Dialogs
{
    /// <summary>
    /// Interaction logic for IconMessageBox.xaml
    /// </summary>
    public partial class IconMessageBox : DXDialog
    {
        public IconMessageBox()
        {
            InitializeComponent();
        }

        public static MessageBoxResult Show(string messageBoxText, string caption, MessageBoxButton messageBoxButton = MessageBoxButton.OKCancel, ImageSource image = null)
        {
            var dialog = new IconMessageBox()
            {
                Title = caption,
                Text = {Text = messageBoxText},
                IconImage = {Source = image}
            };
            // Without an image, the icon's margin is cleared so it leaves no gap.
            if (image == null)
            {
                dialog.IconImage.Margin = new Thickness(0);
            }
            return dialog.ShowDialog(messageBoxButton);
        }
    }
}
