// Stand-in for DevExpress WPF 20.2 (DevExpress.Xpf.Core, DevExpress.Mvvm and
// DevExpress.Xpf.Core.MvvmSample.Helpers): the splash screen manager, its view model and a command.
using System;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using DevExpress.Mvvm;

namespace DevExpress.Mvvm
{
    public class DXSplashScreenViewModel : INotifyPropertyChanged
    {
        private string status;
        private double progress;
        private bool isIndeterminate = true;

        public event PropertyChangedEventHandler PropertyChanged;

        public string Status
        {
            get => status;
            set
            {
                status = value;
                RaisePropertyChanged(() => Status);
            }
        }

        public double Progress
        {
            get => progress;
            set
            {
                progress = value;
                RaisePropertyChanged(() => Progress);
            }
        }

        public bool IsIndeterminate
        {
            get => isIndeterminate;
            set
            {
                isIndeterminate = value;
                RaisePropertyChanged(() => IsIndeterminate);
            }
        }

        protected void RaisePropertyChanged<T>(Expression<Func<T>> expression)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(((MemberExpression)expression.Body).Member.Name));
        }
    }
}

namespace DevExpress.Xpf.Core.MvvmSample.Helpers
{
    public class ActionCommand : ICommand
    {
        private readonly Action<object> action;

        public ActionCommand(Action<object> action)
        {
            this.action = action;
        }

        public event EventHandler CanExecuteChanged
        {
            add { }
            remove { }
        }

        public bool CanExecute(object parameter) => true;

        public void Execute(object parameter) => action(parameter);
    }
}

namespace DevExpress.Xpf.Core
{
    /// <summary>
    /// WindowAndOwner: the owner's window takes no input while the splash screen is shown.
    /// </summary>
    public enum InputBlockMode { None, WindowAndOwner }

    /// <summary>
    /// Shows the factory's window, with the view model as its DataContext, after the startup delay.
    /// While one is shown or about to be, Show does nothing; the window is built anew on the next
    /// Show after Close.
    /// </summary>
    public class SplashScreenManager
    {
        private readonly Func<Window> factory;
        private readonly DXSplashScreenViewModel viewModel;
        private DispatcherTimer delay;
        private Window window;

        private SplashScreenManager(Func<Window> factory, DXSplashScreenViewModel viewModel)
        {
            this.factory = factory;
            this.viewModel = viewModel;
        }

        public static SplashScreenManager Create(Func<Window> factory, DXSplashScreenViewModel viewModel)
        {
            return new SplashScreenManager(factory, viewModel);
        }

        public void Show(DependencyObject owner, WindowStartupLocation startupLocation, bool trackOwnerPosition, InputBlockMode inputBlock, int startupDelay)
        {
            if (window != null || delay != null)
            {
                return;
            }
            Window ownerWindow = owner == null ? null : owner as Window ?? Window.GetWindow(owner);
            delay = new DispatcherTimer { Interval = TimeSpan.FromMilliseconds(startupDelay) };
            delay.Tick += (_, _) =>
            {
                delay.Stop();
                delay = null;
                Open(ownerWindow, startupLocation, trackOwnerPosition, inputBlock);
            };
            delay.Start();
        }

        public void Close()
        {
            delay?.Stop();
            delay = null;
            window?.Close();
        }

        private void Open(Window owner, WindowStartupLocation startupLocation, bool trackOwnerPosition, InputBlockMode inputBlock)
        {
            Window shown = window = factory();
            shown.DataContext = viewModel;
            shown.Owner = owner;
            shown.WindowStartupLocation = owner != null ? startupLocation : WindowStartupLocation.CenterScreen;
            EventHandler follow = (_, _) =>
            {
                shown.Left = owner.Left + (owner.ActualWidth - shown.ActualWidth) / 2;
                shown.Top = owner.Top + (owner.ActualHeight - shown.ActualHeight) / 2;
            };
            bool block = owner != null && inputBlock == InputBlockMode.WindowAndOwner;
            if (owner != null && trackOwnerPosition)
            {
                owner.LocationChanged += follow;
            }
            if (block)
            {
                owner.IsEnabled = false;
            }
            shown.Closed += (_, _) =>
            {
                if (owner != null)
                {
                    owner.LocationChanged -= follow;
                }
                if (block)
                {
                    owner.IsEnabled = true;
                }
                window = null;
            };
            shown.Show();
        }
    }
}
