/*
 * A WPF control that turns a cancel click into a cancellation request on the ProgressTask in its
 * DataContext. Subscribers to Cancel decide first. If none are attached and the task has a
 * question, a Yes/No box asks the user, and only a Yes answer marks the task cancelled.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace Jalrator.Profit.Office.Analysis
{
    /// <summary>
    /// Interaction logic for ProgressTaskControl.xaml
    /// </summary>
    public partial class ProgressTaskControl : UserControl
    {
        public event EventHandler<CancelEventArgs> Cancel;

        public ProgressTaskControl()
        {
            InitializeComponent();
        }

        public void RequestCancel()
        {
            ProgressTask viewModel = this.DataContext as ProgressTask;
            if (viewModel != null && viewModel.Cancellation.IsAllowed)
            {
                ProgressCancellation cancellation = viewModel.Cancellation;
                // The cancellation's lock is held across both the event and the modal box, so the
                // decision and the IsCancelled write happen together for any code that takes the
                // same lock.
                lock (cancellation.Lock)
                {
                    Boolean? handled = OnCancel();
                    // With no handler and an empty question, handled stays null and nothing is
                    // cancelled.
                    if (!handled.HasValue && !String.IsNullOrEmpty(cancellation.Question))
                    {
                        handled = MessageBox.Show(cancellation.Question, viewModel.Title, MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.No) == MessageBoxResult.Yes;
                    }
                    if (handled == true)
                    {
                        cancellation.IsCancelled = true;
                    }
                }
            }
        }

        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            RequestCancel();
        }

        private Boolean? OnCancel()
        {
            if (Cancel != null)
            {
                CancelEventArgs args = new CancelEventArgs();
                Cancel(this, args);
                return args.Cancelled;
            }
            return null;
        }
    }
}
