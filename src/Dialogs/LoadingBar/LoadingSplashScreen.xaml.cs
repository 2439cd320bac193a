/*
 * Builds the loading splash screen and turns each supplied button description into a WPF button
 * with its text, centered alignment, visibility and optional size. Only descriptions that carry an
 * OnClick action are added to ButtonsControl. Each added button runs that action through
 * InvokeIfRequired on the window's Dispatcher.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using DevexpressGenericDialogs.Helper;
using DevexpressGenericDialogs.Model;
using DevExpress.Xpf.Core.MvvmSample.Helpers;
using Button=System.Windows.Controls.Button;

namespace DevexpressGenericDialogs.Dialogs.LoadingBar
{
    /// <summary>
    /// Interaction logic for LoadingSplashScreen.xaml
    /// </summary>
    public partial class LoadingSplashScreen
    {
        public LoadingSplashScreen(IReadOnlyCollection<LoadingBarButton> buttons = null)
        {
            InitializeComponent();
            // A null or empty collection leaves the screen with only its XAML content.
            if (buttons == null || !buttons.Any())
            {
                return;
            }
            foreach (var button in buttons)
            {
                // The command closure below captures this local, so each button keeps its own
                // delegate.
                var action = button.OnClick;
                var btn = new Button()
                {
                    Content = button.ButtonText ?? "Cancel",
                    HorizontalAlignment = HorizontalAlignment.Center,
                    Visibility = button.Visible ? Visibility.Visible : Visibility.Collapsed
                };
                // Width and Height stay 0 unless set, so only a set size is applied.
                if (button.Width != 0) btn.Width = button.Width;
                if (button.Height != 0) btn.Height = button.Height;
                // A description without an action skips the command and is never added to
                // ButtonsControl.
                if (button.OnClick == null)
                {
                    continue;
                }
                btn.Command = new ActionCommand(_ =>
                {
                    this.Dispatcher.InvokeIfRequired(() =>
                    {
                        action?.Invoke();
                    });
                });
                ButtonsControl.Items.Add(btn);
            }



        }
    }
}
