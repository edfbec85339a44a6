/*
 * Runs a progress work delegate synchronously on the calling thread, using the task given at
 * construction and showing no progress.
 */
using System;

namespace Jalrator.Profit.Office.Analysis
{
	internal class ProgressVoidHandler: IProgressHandler
	{
		#region Fields

		private ProgressTask _progressTask;

		#endregion

		#region Constructors

		public ProgressVoidHandler(ProgressTask progressTask)
		{
			_progressTask = progressTask;
		}

		#endregion

		#region Public Methods

		public ProgressTaskResult Execute(Action<ProgressTask> work)
		{
			Exception error = null;

			try
			{
				work(_progressTask);
			}
			catch (Exception e)
			{
				error = e;
			}

			return new ProgressTaskResult(error, false);
		}

		#endregion
	}
}
