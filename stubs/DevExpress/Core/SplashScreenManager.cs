// Stand-in for DevExpress WPF 20.2 (DevExpress.Xpf.Core, DevExpress.Mvvm and
// DevExpress.Xpf.Core.MvvmSample.Helpers): the splash screen manager, its view model and a command.
using System;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Threading;
using System.Windows;
using System.Windows.Input;
using System.Windows.Interop;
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
    /// Shows the factory's window, with the view model as its DataContext, after the startup delay,
    /// on a thread of its own (STA, with its own dispatcher loop), so Show, the view model's updates
    /// and Close work from any thread and the splash is drawn while the caller's thread is busy.
    /// While one is shown or about to be, Show does nothing; the window is built anew on the next
    /// Show after Close.
    /// </summary>
    public class SplashScreenManager
    {
        private readonly Func<Window> factory;
        private readonly DXSplashScreenViewModel viewModel;
        private readonly object sync = new();
        private ManualResetEventSlim closing;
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
            lock (sync)
            {
                if (closing != null)
                {
                    return;
                }
            }
            // The owner belongs to its own thread: its window and handle are read there, outside
            // the lock, which Close on that thread may be waiting for.
            Window ownerWindow = owner?.Dispatcher.Invoke(() => owner as Window ?? Window.GetWindow(owner));
            IntPtr ownerHandle = ownerWindow?.Dispatcher.Invoke(() => new WindowInteropHelper(ownerWindow).Handle) ?? IntPtr.Zero;
            lock (sync)
            {
                if (closing != null)
                {
                    return;
                }
                ManualResetEventSlim cancel = closing = new ManualResetEventSlim();
                Thread thread = new(() => Run(cancel, ownerHandle == IntPtr.Zero ? null : ownerWindow, ownerHandle, startupLocation, trackOwnerPosition, inputBlock, startupDelay))
                {
                    IsBackground = true
                };
                thread.SetApartmentState(ApartmentState.STA);
                thread.Start();
            }
        }

        public void Close()
        {
            lock (sync)
            {
                closing?.Set();
                Window shown = window;
                shown?.Dispatcher.InvokeAsync(shown.Close);
                closing = null;
                window = null;
            }
        }

        /// <summary>
        /// The splash thread: waits the delay unless closed first, then shows the window and runs
        /// its dispatcher loop until the window closes.
        /// </summary>
        private void Run(ManualResetEventSlim cancel, Window owner, IntPtr ownerHandle, WindowStartupLocation startupLocation, bool trackOwnerPosition, InputBlockMode inputBlock, int startupDelay)
        {
            if (cancel.Wait(startupDelay))
            {
                return;
            }
            Window shown = factory();
            shown.DataContext = viewModel;
            new WindowInteropHelper(shown).Owner = ownerHandle;
            shown.WindowStartupLocation = owner != null ? startupLocation : WindowStartupLocation.CenterScreen;
            lock (sync)
            {
                if (cancel.IsSet)
                {
                    return;
                }
                window = shown;
            }
            EventHandler follow = (_, _) =>
            {
                Rect bounds = new(owner.Left, owner.Top, owner.ActualWidth, owner.ActualHeight);
                shown.Dispatcher.InvokeAsync(() =>
                {
                    shown.Left = bounds.Left + (bounds.Width - shown.ActualWidth) / 2;
                    shown.Top = bounds.Top + (bounds.Height - shown.ActualHeight) / 2;
                });
            };
            bool track = owner != null && trackOwnerPosition;
            bool block = owner != null && inputBlock == InputBlockMode.WindowAndOwner;
            owner?.Dispatcher.InvokeAsync(() =>
            {
                if (track)
                {
                    owner.LocationChanged += follow;
                }
                if (block)
                {
                    owner.IsEnabled = false;
                }
            });
            shown.Closed += (_, _) =>
            {
                owner?.Dispatcher.InvokeAsync(() =>
                {
                    if (track)
                    {
                        owner.LocationChanged -= follow;
                    }
                    if (block)
                    {
                        owner.IsEnabled = true;
                    }
                });
                lock (sync)
                {
                    if (window == shown)
                    {
                        closing = null;
                        window = null;
                    }
                }
                shown.Dispatcher.InvokeShutdown();
            };
            shown.Show();
            Dispatcher.Run();
        }
    }
}
