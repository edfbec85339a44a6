/*
 * Immutable outcome of a progress task: the exception it raised, if any, and whether it was
 * cancelled.
 */
using System;

namespace Jalrator.Profit.Office.Analysis
{
	public class ProgressTaskResult
	{
		#region Fields

		private Exception _error;
		private bool _isCancelled;

		#endregion

		#region Constructors

		public ProgressTaskResult(Exception error, bool isCancelled)
		{
			_error = error;
			_isCancelled = isCancelled;
		}
		#endregion

		#region Properties

		public Exception Error
		{
			get
			{
				return _error;
			}
		}

		public bool IsCancelled
		{
			get
			{
				return _isCancelled;
			}
		}

		/// <summary>
		/// Success needs both conditions. An error with IsCancelled false counts as a failure, and
		/// so does a cancelled run without an error.
		/// </summary>
		public bool IsSuccess
		{
			get
			{
				return _error == null && !_isCancelled;
			}
		}

		#endregion
	}
}
