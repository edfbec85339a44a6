/*
 * Deletes the data rows of the active workbook and then clears all its pivot caches, after the
 * lock check. The ribbon enables it only for a validated workbook, while execution checks only
 * that a workbook is active.
 */
namespace Jalrator.Profit.Office.Analysis
{
	internal class RemoveAllDataCommand: AppCommandExcel
	{
		#region Public Methods

		public override bool IsEnabled(object item)
		{
			return base.IsEnabled(item) && IsValidatedManagedWoorkbookActive;
		}

		protected override bool OnExecute(object item)
		{
			ManagedWorkbook managedWorkbook = ActiveManagedWoorkbook;
			if (managedWorkbook == null)
			{
				return false;
			}

			OnBeforeExecute();

			// Both steps run inside one ExcelTask scope, which is disposed even if one of them
			// throws.
			using (ExcelTask.Create())
			{
				DataSheetUpdater.DeleteDataRows(managedWorkbook);
				PivotTableUpdater.ClearAllPivotCache(managedWorkbook);
			}

			return true;
		}

		#endregion
	}
}
