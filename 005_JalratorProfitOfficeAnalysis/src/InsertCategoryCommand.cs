/*
 * Opens the column-formula dialog with a category view model for the active validated workbook,
 * and disposes the model once the dialog closes.
 */
using Jalrator.Profit.Office.Client;

namespace Jalrator.Profit.Office.Analysis
{
	internal class InsertCategoryCommand: AppCommandExcel
	{
		#region Public Methods

		public override bool IsEnabled(object item)
		{
			if (!base.IsEnabled(item))
			{
				return false;
			}

			ManagedWorkbook managedWorkbook = ActiveManagedWoorkbook;
			
			// Requires at least one category in the workbook metadata, so an empty category list
			// disables the command.
			return
				managedWorkbook != null &&
				managedWorkbook.IsValidated &&
				managedWorkbook.MetaData.Categories.Count > 0;
		}

		protected override bool OnExecute(object item)
		{
			// Checks the enabled conditions again when the command runs, and returns false without
			// the lock check or the dialog if they no longer hold.
			if (!IsEnabled(item))
			{
				return false;
			}

			OnBeforeExecute();

			using (InsertCategoryViewModel model = new InsertCategoryViewModel(
				ActiveManagedWoorkbook))
			{
				InsertColumnFormulaWindow window = new InsertColumnFormulaWindow(model);

				return window.ShowAppDialog();
			}
		}
		#endregion
	}
}
