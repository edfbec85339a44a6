/*
 * A progress window that starts a ProgressWorker as soon as it is constructed and stays open until
 * the worker reports completion. User attempts to close it are refused and turned into a cancel
 * request. The completion handler stores the error and cancel flag in Result, then closes the
 * window itself, and closing disposes the worker.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace Jalrator.Profit.Office.Analysis
{
    /// <summary>
    /// Interaction logic for ProgressWindow.xaml
    /// </summary>
    public partial class ProgressWindow : Window
    {
        private ProgressWorker _worker;
        private ProgressTaskResult _result;
        private Boolean _isClosingAllowed;

        private ProgressWindow()
        {
            InitializeComponent();
        }

        internal ProgressWindow(Action<ProgressTask> work, ProgressTask viewModel)
        {
            InitializeComponent();

            // Completed is subscribed before Execute, so the completion the worker raises reaches
            // Worker_Completed.
            _worker = new ProgressWorker(Dispatcher, work, viewModel);
            _worker.Completed += Worker_Completed;
            DataContext = _worker.ModelUi;
            _worker.Execute();
        }

        public ProgressTaskResult Result
        {
            get { return _result; }
        }

        protected override void OnClosed(EventArgs e)
        {
            _worker.Dispose();
            base.OnClosed(e);
        }

        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            // Only CloseFromCode sets this flag, so any other close attempt just requests
            // cancellation and the window stays open.
            if (!_isClosingAllowed)
            {
                e.Cancel = true;
                progressControl.RequestCancel();
            }
            base.OnClosing(e);
        }

        private void Worker_Completed(Object sender, ProgressResultEventArgs e)
        {
            _result = new ProgressTaskResult(e.Error, e.IsCancelled);
            CloseFromCode();
        }

        private void CloseFromCode()
        {
            _isClosingAllowed = true;
            Close();
        }
    }
}
