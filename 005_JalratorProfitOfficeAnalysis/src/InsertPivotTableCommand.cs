/*
 * Opens the pivot table dialog for the active workbook, provided it is validated and Excel is not
 * locked, and returns the dialog's result.
 */
using Jalrator.Profit.Office.Client;

namespace Jalrator.Profit.Office.Analysis
{
	internal class InsertPivotTableCommand: AppCommandExcel
	{
		#region Public Methods

		public override bool IsEnabled(object item)
		{
			return base.IsEnabled(item) && IsValidatedManagedWoorkbookActive;
		}

		protected override bool OnExecute(object item)
		{
			ManagedWorkbook managedWorkbook = ActiveManagedWoorkbook;
			// Repeats the validation check from IsEnabled, so an unvalidated workbook never
			// reaches the lock check or the dialog.
			if (managedWorkbook == null || !managedWorkbook.IsValidated)
			{
				return false;
			}

			OnBeforeExecute();

			InsertPivotTableViewModel model = new InsertPivotTableViewModel(managedWorkbook);

			InsertPivotTableWindow window = new InsertPivotTableWindow(model);

			return window.ShowAppDialog();
		}
		#endregion
	}
}
