/*
 * Progress handler that runs work through a ProgressWindow bound to one ProgressTask and returns
 * the window's Result once ShowAppDialog returns.
 */
namespace Jalrator.Profit.Office.Analysis
{
    using System;

    using Jalrator.Profit.Office.Client;

    class ProgressDialog : IProgressHandler
    {
        /// <summary>
        /// The same task is reused by every Execute call and is never reset.
        /// </summary>
        ProgressTask _progressTask;

        public ProgressDialog(string title) : this(new ProgressTask { Title = title }) { }

        public ProgressDialog(ProgressTask progressTask)
        {
            _progressTask = progressTask;
        }

        public ProgressTaskResult Execute(Action<ProgressTask> work)
        {
            var progressWindow = new ProgressWindow(work, _progressTask);
            progressWindow.ShowAppDialog(null);
            return progressWindow.Result;
        }

        public ProgressTask ProgressTask
        {
            get { return _progressTask; }
        }
    }
}
