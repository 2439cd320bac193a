/*
 * Dispatcher extensions that run a delegate at once when already on the dispatcher's thread and
 * otherwise hand it over, plus a helper that locks the main window behind a wait cursor. A null
 * delegate is ignored, and the generic overload returns default for it.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;

namespace DevexpressGenericDialogs.Helper;

internal static class GenericDialogsThreadingHelper
{
    public static void BeginInvokeIfRequired(this Dispatcher dispatcher, Action operation)
    {
        if (operation == null)
        {
            return;
        }
        // On the dispatcher thread the operation has finished when this returns. From other
        // threads, BeginInvoke only queues it and returns at once.
        if (dispatcher.CheckAccess())
        {
            operation();
        }
        else
        {
            dispatcher.BeginInvoke(operation);
        }
    }

    public static T InvokeIfRequired<T>(this Dispatcher dispatcher, Func<T> operation)
    {
        if (operation == null)
        {
            return default;
        }

        return dispatcher.CheckAccess() ? operation() : dispatcher.Invoke(operation);
    }

    public static void InvokeIfRequired(this Dispatcher dispatcher, Action operation)
    {
        if (operation == null)
        {
            return;
        }
        if (dispatcher.CheckAccess())
        {
            operation();
        }
        else
        {
            dispatcher.Invoke(operation);
        }
    }


    public static void WaitAndLockMainWindow(bool isWait, bool includeActiveWindow = false)
    {
        // Runs synchronously on the application dispatcher. Passing false re-enables the windows
        // and clears the cursor override.
        Application.Current.Dispatcher.Invoke(() =>
        {
            if (Application.Current.MainWindow != null)
            {
                Application.Current.MainWindow.IsEnabled = !isWait;
                Application.Current.MainWindow.Focusable = !isWait;
            }

            if (includeActiveWindow)
            {
                Window activeWindow = Application.Current.Windows.OfType<Window>().SingleOrDefault(x => x.IsActive);
                if (activeWindow != null)
                {
                    activeWindow.IsEnabled = !isWait;
                    activeWindow.Focusable = !isWait;
                }
            }

            Mouse.OverrideCursor = isWait ? Cursors.Wait : null;
        });
    }
}
