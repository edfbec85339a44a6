using System;

namespace Jalrator.Profit.Office.Analysis
{
    /// <summary>
    /// Runs work on a progress task, with or without showing progress.
    /// </summary>
    internal interface IProgressHandler
    {
        ProgressTaskResult Execute(Action<ProgressTask> work);
    }
}
