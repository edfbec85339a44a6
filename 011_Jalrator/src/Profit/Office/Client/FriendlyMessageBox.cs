/*
 * Shows PccMessageBox windows with a caller-supplied text. Both ShowFriendlyMessage overloads
 * return at once: each starts its own STA background thread, which builds the window, shows it
 * without blocking and runs a dispatcher loop until the window closes. ShowUnhandledMessage
 * instead blocks the calling thread with ShowDialog, so, like any WPF window, it has to be called
 * on an STA thread.
 */
using System;
using System.Threading;
using System.Windows;
using System.Windows.Threading;

namespace Jalrator.Profit.Office.Client
{
    public static class FriendlyMessageBox
    {
        public static void ShowFriendlyMessage(string friendlyMessage)
        {
            var thread = new Thread(() =>
            {
                var messageBoxWindow = new PccMessageBox
                {
                    LblDescription =
                    {
                        Text = friendlyMessage
                    }
                };

                // The handler runs on this thread, so closing the window shuts down this thread's
                // dispatcher. Dispatcher.Run then returns and the thread ends. Without it, the
                // loop would keep the thread running.
                messageBoxWindow.Closed += (s, e) => Dispatcher.CurrentDispatcher.BeginInvokeShutdown(DispatcherPriority.Background);
                messageBoxWindow.Topmost = true;

                messageBoxWindow.Show();
                Dispatcher.Run();
            });

            // WPF windows have to be created on an STA thread. Marking the thread as background
            // lets the process exit while a message box is still open.
            thread.SetApartmentState(ApartmentState.STA);
            thread.IsBackground = true;
            thread.Start();
        }
        public static void ShowFriendlyMessage(string friendlyMessage, Exception ex)
        {
            var thread = new Thread(() =>
            {
                // The window keeps the exception for its Details button, which is made visible
                // here.
                var messageBoxWindow = new PccMessageBox(ex)
                {
                    LblDescription =
                    {
                        Text = friendlyMessage
                    },
                    BtnDetails =
                    {
                        Visibility = Visibility.Visible
                    }
                };

                messageBoxWindow.Closed += (s, e) => Dispatcher.CurrentDispatcher.BeginInvokeShutdown(DispatcherPriority.Background);
                messageBoxWindow.Topmost = true;

                messageBoxWindow.Show();
                Dispatcher.Run();
            });

            thread.SetApartmentState(ApartmentState.STA);
            thread.IsBackground = true;
            thread.Start();
        }

        public static void ShowUnhandledMessage(string friendlyMessage, Exception ex)
        {
            var messageBoxWindow = new PccMessageBox(ex)
            {
                LblDescription =
                {
                    Text = friendlyMessage
                },
                BtnDetails =
                {
                    Visibility = Visibility.Visible
                },
                Topmost = true,
            };
            // Blocks until the user closes the window.
            messageBoxWindow.ShowDialog();
        }
    }
}
