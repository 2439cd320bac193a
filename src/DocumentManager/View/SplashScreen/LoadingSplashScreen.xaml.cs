/*
 * Splash-screen control whose CustomLoadingText property stores any string, but only copies it
 * into the Info text element when it has visible characters, so null or blank values keep the
 * message already shown.
 */
using System.Windows.Controls;

namespace DocumentManager.View.SplashScreen
{
    /// <summary>
    ///     Interaction logic for LoadingSplashScreen.xaml
    /// </summary>
    public partial class LoadingSplashScreen : UserControl
    {
        private string customLoadingText;

        public string CustomLoadingText
        {
            get { return this.customLoadingText; }
            set
            {
                this.customLoadingText = value;
                if (!string.IsNullOrWhiteSpace(value)) {
                    this.Info.Text = value;
                }
            }
        }

        public LoadingSplashScreen()
        {
            this.InitializeComponent();
        }
    }
}
