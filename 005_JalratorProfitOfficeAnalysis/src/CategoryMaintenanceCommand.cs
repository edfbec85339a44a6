/*
 * Opens the category maintenance dialog for the active workbook and returns the dialog's result.
 * The ribbon enables it only for a validated workbook, while execution itself checks only that a
 * workbook is active and that Excel is not locked.
 */
using Jalrator.Profit.Office.Client;

namespace Jalrator.Profit.Office.Analysis
{
	internal class CategoryMaintenanceCommand: AppCommandExcel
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

			CategoryMaintenanceViewModel model = new CategoryMaintenanceViewModel(
				managedWorkbook);

			CategoryMaintenanceWindow window = new CategoryMaintenanceWindow(model);

			return window.ShowAppDialog();
		}

		#endregion
	}
}
