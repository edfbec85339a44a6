/*
 * Rewrites the column headers of the active managed data sheet through the metadata validator,
 * inside one ExcelTask scope and after the lock check.
 */
namespace Jalrator.Profit.Office.Analysis
{
	internal class RestoreColumnHeadersCommand: AppCommandExcel
	{
		#region Public Methods

		public override bool IsEnabled(object item)
		{
			// Disabled when the active workbook is open as a distributed in-memory view, even if a
			// data sheet is active.
			return base.IsEnabled(item) && IsManagedDataSheetActive &&
				!IsActiveWorkbookDistributedInMemoryView;
		}

		protected override bool OnExecute(object item)
		{
			ManagedDataSheet managedDataSheet = ActiveManagedDataSheet;
			if (managedDataSheet == null)
			{
				return false;
			}

			OnBeforeExecute();

			using (ExcelTask.Create())
			{
				AnalysisMetaDataValidator.UpdateColumnHeaders(managedDataSheet);
			}

			return true;
		}

		#endregion
	}
}
