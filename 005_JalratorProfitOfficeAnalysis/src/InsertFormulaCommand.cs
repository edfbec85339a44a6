/*
 * Opens the same column-formula dialog as the category command, but with a custom-formula view
 * model, for any active validated workbook. The model is disposed when the dialog returns.
 */
using Jalrator.Profit.Office.Client;

namespace Jalrator.Profit.Office.Analysis
{
	internal class InsertFormulaCommand: AppCommandExcel
	{
		#region Public Methods

		public override bool IsEnabled(object item)
		{
			if (!base.IsEnabled(item))
			{
				return false;
			}
			
			ManagedWorkbook managedWorkbook = ActiveManagedWoorkbook;

			return managedWorkbook != null && managedWorkbook.IsValidated;
		}

		protected override bool OnExecute(object item)
		{
			// Checks the enabled conditions again when the command runs, so a stale ribbon state
			// leads to false instead of a lock check or a dialog.
			if (!IsEnabled(item))
			{
				return false;
			}

			OnBeforeExecute();
			using (InsertCustomFormulaViewModel model = new InsertCustomFormulaViewModel(
				ActiveManagedWoorkbook))
			{
				InsertColumnFormulaWindow window = new InsertColumnFormulaWindow(model);

				return window.ShowAppDialog();
			}
		}
		#endregion
	}
}
