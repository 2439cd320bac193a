/*
 * Shows, updates and hides one shared loading splash screen through static calls. All calls share
 * one view model and one SplashScreenManager. The manager is created on the first Show and reused
 * after that, and status and progress changes are written to the shared view model. Buttons passed
 * to Show are kept in a static list that SplashScreenFactory hands to each new LoadingSplashScreen
 * window, so the list must be set before the manager builds that window.
 */
using DevexpressGenericDialogs.Dialogs.LoadingBar;
using DevexpressGenericDialogs.Model;
using DevExpress.Mvvm;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.LayoutControl;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace DevexpressGenericDialogs.Dialogs
{
    public static class DevexpressLoadingBar
    {
        /// <summary>
        /// Holds the status text that was in place before the latest Show, ChangeStatus or
        /// ChangeText call.
        /// </summary>
        public static string LastText { get; set; }
        private static LoadingSplashScreenViewModel ViewModel { get; } = new LoadingSplashScreenViewModel();

        private static SplashScreenManager Manager { get; set; }
        private static List<LoadingBarButton> Buttons { get; set; }
        public static void Show(string text, int? percentage = null, bool topMost = false, DependencyObject owner = null, params LoadingBarButton[] buttons)
        {
            try
            {
                LastText = ViewModel.Status;
                ViewModel.Status = text;
                // A null percentage converts to 0 and turns the bar indeterminate; for example
                // Show("Loading", 40) gives progress 40 and a determinate bar, while
                // Show("Loading") gives progress 0 and an indeterminate one.
                ViewModel.Progress = Convert.ToDouble(percentage);
                ViewModel.IsIndeterminate = !percentage.HasValue;
                ViewModel.TopMost = topMost;
                // An empty button array is stored as null, the same as passing no buttons.
                Buttons = buttons != null && buttons.Any() ? buttons.ToList() : null;
                // The manager is built once with the shared view model, so later Show calls reuse
                // it.
                if (Manager == null) Manager = SplashScreenManager.Create(SplashScreenFactory, ViewModel);

                // A topmost splash is shown with no owner, so the owner argument is ignored in
                // that case.
                if (topMost) Manager.Show(null, WindowStartupLocation.CenterOwner, true, InputBlockMode.WindowAndOwner, 700);
                else Manager.Show(owner, WindowStartupLocation.CenterOwner, true, InputBlockMode.WindowAndOwner, 700);
            }
            catch { }
        }

        public static Window SplashScreenFactory()
        {
            return new LoadingSplashScreen(Buttons);
        }

        public static void ChangeStatus(string text, int percentage)
        {
            LastText = ViewModel.Status;
            ViewModel.Status = text;
            ViewModel.Progress = Convert.ToDouble(percentage);
        }

        public static void ChangeText(string text, int? percentage = null)
        {
            LastText = ViewModel.Status;
            ViewModel.Status = text;
            if (percentage.HasValue) ViewModel.Progress = Convert.ToDouble(percentage);
        }

        public static void Hide()
        {
            try
            {
                // Before the first Show, Manager is null and the call ends in the empty catch, so
                // Hide then does nothing.
                Manager.Close();
            }
            catch { }
        }

        public static void SetStatus(LoadingBarStatus barStatus, DependencyObject owner = null)
        {
            if(!barStatus.Show)
            {
                Hide(); return;
            }
            // A null TopMost counts as false.
            Show(barStatus.DisplayedText, barStatus.Percentage, barStatus.TopMost == true, owner, barStatus.LoadingBarButtons);
        }
    }
}
