using System;

namespace Jalrator.Profit.Office.Addin.Client;

/// <summary>
/// A base implementation for the AppCommand.
/// </summary>
public abstract class BaseAppCommand : IAppCommand
{
	/// <summary>
	/// Threadsafe marker for command status
	/// </summary>
	private bool _running;

	/// <summary>
	/// Occurs when progress changed occured.
	/// </summary>
	public event EventHandler<ProcessChangedEventArgs> ProcessChanged;

	/// <summary>
	/// Executes an command asynchronously.
	/// </summary>
	/// <param name="parameter">The parameter.</param>
	/// <exception cref="T:System.NullReferenceException"></exception>
	public void Execute(object parameter)
	{
		// This flag is a plain bool without locking. It only blocks re-entry while a command is
		// running on the same thread.
		if (!_running)
		{
			try
			{
				_running = true;
				ExecuteInner(parameter, new SyncProgress(ReportProgress));
			}
			catch (Exception ex)
			{
				// Errors are handled and never thrown out of Execute. Progress is also reset here,
				// which matters if ProcessChanged handlers rely on it.
				ReportProgress(0);
				ExceptionHandler.HandleException(ex);
			}
			finally
			{
				// Progress is always reset and the flag cleared, even when the handler throws.
				ReportProgress(0);
				_running = false;
			}
		}
	}

	public abstract void ExecuteInner(object parameter, IProgress<int> progress);

	/// <summary>
	/// Report progess
	/// </summary>
	/// <param name="value">The progress value.</param>
	protected virtual void ReportProgress(int value)
	{
		this.ProcessChanged?.Invoke(this, new ProcessChangedEventArgs(value));
	}

	/// <summary>
	/// Reports progress directly on the calling thread.
	/// </summary>
	private sealed class SyncProgress : IProgress<int>
	{
		private readonly Action<int> _report;

		public SyncProgress(Action<int> report)
		{
			_report = report;
		}

		public void Report(int value)
		{
			_report(value);
		}
	}
}
