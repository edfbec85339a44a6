using System.Diagnostics;
using System.Collections.Generic;
using System;
using Profit = Jalrator.Profit.Office;
using Jalrator.Profit.Office;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

namespace Jalrator.Profit.Office.Analysis
{
	/// <summary>Represents an ExcelTask, this class prevents events from being fired and optimizes code execution.</summary>
	[ExcludeFromCodeCoverage]
	internal class ExcelTask: IDisposable
	{
		private bool? _isInteractive;
		private bool? _displayAlerts;
		private bool? _eventsEnabled;
		private bool? _largeOperationAlertEnabled;
		private bool? _isScreenUpdating;

		private bool _validateQuitAfterFinalTask;
		private int _usageCounter;

		private int _nextDisposableId;
		private Dictionary<int, IDisposable> _pendingDisposables;

		private Microsoft.Office.Interop.Excel.XlMousePointer? _mousePointer;
		private static ExcelTask _singleton;

		private ExcelTask()
		{
		}

		/// <summary>Restores the original state of the Excel application once the last task is disposed.</summary>
		public void Dispose()
		{
			_usageCounter--;

			if (_usageCounter == 0 && _singleton != null)
			{
				#if DEBUG
				if (_pendingDisposables != null && _pendingDisposables.Count > 0)
				{
					Debug.Fail("Not all disposables were disposed");

					foreach (var item in _pendingDisposables.Values.ToArray())
					{
						item.Dispose();
					}
				}
				#endif

				var excel = Globals.ThisAddIn.ManagedExcel.NativeExcel;

				if (_isInteractive != null)
				{
					excel.SetInteractiveState(_isInteractive.Value);
				}

				if (_displayAlerts != null)
				{   
					excel.DisplayAlerts = _displayAlerts.Value;
				}

				if (_eventsEnabled != null)
				{
					excel.EnableEvents = _eventsEnabled.Value;
				}

				if (_largeOperationAlertEnabled != null)
				{
					excel.EnableLargeOperationAlert = _largeOperationAlertEnabled.Value;
				}

				if (_mousePointer != null)
				{
					excel.Cursor = _mousePointer.Value;
				}

				if (_isScreenUpdating != null)
				{
					excel.ScreenUpdating = _isScreenUpdating.Value;
				}

				_singleton = null;

				if (_validateQuitAfterFinalTask)
				{
					if (excel.Workbooks.Count == 0)
					{
						excel.Quit();
					}
				}
			}
		}
		
		/// <summary><para>Sets the state of the Excel application to the 'Working' state.</para></summary>
		public static ExcelTask Create()
		{
			if (_singleton == null)
			{
				_singleton = new ExcelTask();

				try
				{	
					_singleton.Initialize();
				}
				catch
				{
					_singleton._usageCounter++;
					_singleton.Dispose();
					_singleton = null;
					throw;
				}
			}

			_singleton._usageCounter++;

			return _singleton;
		}

		/// <summary>Suppresses Excel events from being raised during a long running task.</summary>
		/// <returns>Returns an IDisposable instance. The ExcelApp EnableEvents property is reversed on disposal.</returns>
		public IDisposable CreateEventsEnabled(bool enabledState)
		{
			var excel = Globals.ThisAddIn.ManagedExcel.NativeExcel;

			if (enabledState != excel.EnableEvents)
			{
				var restoreValue = !enabledState;

				excel.EnableEvents = enabledState;

				return this.CreateDisposable(() => excel.EnableEvents = restoreValue);
			}

			return DisposabeAction.Empty;
		}

		/// <summary>Gets/Sets whether an attempt should be made to quit the application after all tasks are disposed.</summary>
		public bool ValidateQuitAfterFinalTask
		{
			get
			{
				return _validateQuitAfterFinalTask;
			}

			set
			{
				_validateQuitAfterFinalTask = value;
			}
		}

		private IDisposable CreateDisposable(Action action)
		{
			#if DEBUG
			if (_pendingDisposables == null)
			{
				_pendingDisposables = new Dictionary<int, IDisposable>();
			}

			var id = _nextDisposableId++;

			return new DisposabeAction(() =>
			{
				_pendingDisposables.Remove(id);
				action();
			});
			#else
			return new DisposabeAction(action);
			#endif
		}

		private void Initialize()
		{
			var excel = Globals.ThisAddIn.ManagedExcel.NativeExcel;

			this.ValidateExcelIsReady();

			if (excel.GetInteractiveState() == true)
			{
				if (excel.SetInteractiveState(false))
				{
					_isInteractive = true;
				}
			}

			if (excel.DisplayAlerts == true)
			{
				_displayAlerts = excel.DisplayAlerts;
				excel.DisplayAlerts = false;
			}

			if (excel.EnableEvents == true)
			{
				_eventsEnabled = excel.EnableEvents;
				excel.EnableEvents = false;
			}

			if (excel.Cursor != Microsoft.Office.Interop.Excel.XlMousePointer.xlWait)
			{
				_mousePointer = excel.Cursor;
				excel.Cursor = Microsoft.Office.Interop.Excel.XlMousePointer.xlWait;
			}

			if (excel.EnableLargeOperationAlert == true)
			{
				_largeOperationAlertEnabled = excel.EnableLargeOperationAlert;
				excel.EnableLargeOperationAlert = false;
			}

			if (excel.ScreenUpdating == true)
			{
				_isScreenUpdating = excel.ScreenUpdating;
				excel.ScreenUpdating = false;
			}
		}

		private void ValidateExcelIsReady()
		{
			var managedExcel = Globals.ThisAddIn.ManagedExcel;

			if (!managedExcel.ManagedWorkbooks.IsOpeningWorkbook)
			{
				if (managedExcel.IsLocked)
				{
					throw new Profit::MessageException(SR.ExcelNotReady);
				}
			}
		}
	}
}
