/*
 * Immutable event data for a finished progress run: the error, if any, and the cancellation flag.
 * Both are set once in the constructor.
 */
using System;
using Jalrator.Profit.Office;

namespace Jalrator.Profit.Office.Analysis
{
	internal class ProgressResultEventArgs: EventArgs
	{
		#region Fields

		private Exception _error;
		private bool _isCancelled;

		#endregion

		#region Constructors

		public ProgressResultEventArgs(Exception error, bool isCancelled)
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

		#endregion
	}
}
