/*
 * Uploads the active workbook's file after removing its data rows; a flag set at construction
 * decides whether pivot caches are kept or cleared. Execution checks integrity and the edit lock,
 * asks for confirmation when data will be cleared, and then runs Save under a cancellable progress
 * task. Save saves the workbook locally and closes it. It then uploads the file in chunks, shows
 * the upload percentage on the progress bar, releases the edit lock and deletes the local file.
 */
using System;
using Excel = Microsoft.Office.Interop.Excel;
using VSTO = Microsoft.Office.Tools;
using Newtonsoft.Json;
using System.IO;
using System.Windows;
using Jalrator.Profit.Office.Client;

namespace Jalrator.Profit.Office.Analysis
{
	internal class SaveInProfitCommand: AppCommandExcel
	{
		#region Fields

		private bool _keepSensitiveData;

		#endregion

		#region Constructors

		public SaveInProfitCommand(bool keepSensitiveData)
		{
			_keepSensitiveData = keepSensitiveData;
		}

		#endregion

		#region Public Methods

		public override bool IsEnabled(object item)
		{
			if (!base.IsEnabled(item))
			{
				return false;
			}

			ManagedWorkbook managedWorkbook = ActiveManagedWoorkbook;

			// Also requires maintenance mode, which the other commands here do not.
			return managedWorkbook != null && managedWorkbook.IsValidated && 
				managedWorkbook.IsMaintenanceMode;
		}

		protected override bool OnExecute(object item)
		{
			ManagedWorkbook workbook = ActiveManagedWoorkbook;
			if (workbook == null || !workbook.IsValidated)
			{
				return false;
			}

			// A workbook with compromised integrity is rejected with a user-facing message, before
			// the lock check runs.
			if (workbook.IsIntegrityCompromised)
			{
				throw new MessageException(SR.NoSaveAllowed);
			}

			OnBeforeExecute();

			if (!_keepSensitiveData)
			{
				MessageBoxResult result = MessageBox.Show(SR.AskSaveAndClearConfirmation,
					SR.SaveTitle, MessageBoxButton.YesNo, MessageBoxImage.Question);
				// Any answer other than Yes cancels without changes and returns false.
				if (result != MessageBoxResult.Yes)
				{
					return false;
				}
			}

			using (ExcelTask task = ExcelTask.Create())
			{
				ProgressTask progressTask = new ProgressTask();

				// Cancellation is offered from the start, the primary bar stays hidden until the
				// upload phase, and the secondary progress is not shown.
				progressTask.Cancellation.IsUsed = true;
				progressTask.Primary.Bar.IsUsed = false;
				progressTask.Secondary.IsUsed = false;

				ExcelTask localTask = task;

				// A cancelled run returns normally here, because ThrowOnError throws only on
				// errors.
				ThrowOnError(ManagedExcel.ExecuteProgressTask(i => Save(workbook, localTask, i), progressTask));

				// This line is reached only when the progress task did not fail, and the flag is
				// set before the task is disposed.
				localTask.ValidateQuitAfterFinalTask = true;
			}

			return true;
		}
		#endregion

		#region Private Methods

		private void Save(ManagedWorkbook managedWorkbook, ExcelTask task,
			ProgressTask progress)
		{
			progress.Primary.Info.Text = SR.ClearingData;

			// Cancellation is checked between steps. Once the workbook is closed below, only the
			// token passed to the upload can stop the work.
			if (progress.IsCancelled)
			{
				return;
			}
			DataSheetUpdater.DeleteDataRows(managedWorkbook);

			// Pivot caches are cleared only when sensitive data is not kept.
			if (!_keepSensitiveData)
			{
				if (progress.IsCancelled)
				{
					return;
				}

				PivotTableUpdater.ClearAllPivotCache(managedWorkbook);
			}

			if (progress.IsCancelled)
			{
				return;
			}

			// The metadata and the native workbook are taken before Close and are still used after
			// it for the file path and the upload parameters.
			AnalysisMetaData metaData = managedWorkbook.MetaData;
			C<Excel.Workbook> nativeWorkbook = managedWorkbook.NativeWorkbook;

			// Saves the workbook locally when needed, reporting through the primary text.
			managedWorkbook.SaveIfNeeded(progress.Primary.Info);

			if (progress.IsCancelled)
			{
				return;
			}

			progress.Primary.Info.Text = SR.SavingInProfit;

			progress.Primary.Bar.IsUsed = true;

			try
			{
				// The flag is reset in finally, so a failed close or upload does not leave it set.
				managedWorkbook.IsSavingInProfit = true;

				string filePath = nativeWorkbook.Com.FullName;

				// Close runs with Excel events enabled for its duration.
				using (task.CreateEventsEnabled(true))
				{
					managedWorkbook.Close(false);
				}

				// Matches ProgressPercentage, so an upload at 42 percent shows as 42 of 100.
				progress.Primary.Bar.MaxValue = 100;

				// Wait blocks until the upload ends. A failed or cancelled upload comes back as an
				// AggregateException, and then the lock release and file deletion are skipped.
				ChunkedFileUploader.UploadFileTaskAsync(filePath,
					ChunkedFileConstants.FileTypeAnalysis, metaData.SystemId,
					metaData.AnaylsisId, _keepSensitiveData,
					managedWorkbook.Client.EnvironmentSettings, 
					new UploadProgress(progress), 
					progress.Cancellation.CancellationToken, metaData.DocumentToken).Wait();

				managedWorkbook.Client.ReleaseEditLock(metaData.AnaylsisId);

				DebugHelper.DeleteFile(filePath);
			}
			finally
			{
				managedWorkbook.IsSavingInProfit = false;
			}
		}

		#endregion

		#region Private Types

		/// <summary>
		/// Adapter passed to the uploader; it writes each reported percentage straight into the
		/// primary bar.
		/// </summary>
		private class UploadProgress: IProgress<ChunkedFileUploadProgress>
		{
			private ProgressTask _progress;

			public void Report(ChunkedFileUploadProgress value)
			{
				_progress.Primary.Bar.Value = value.ProgressPercentage;
			}

			public UploadProgress(ProgressTask progress)
			{
				_progress = progress;
			}
		}

		#endregion
	}
}
