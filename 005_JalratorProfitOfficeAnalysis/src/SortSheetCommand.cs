/*
 * Shows the sort dialog for the active managed data sheet and applies the chosen sorting only when
 * the dialog returns true. The command returns true once a data sheet was active, whether or not
 * the dialog was confirmed.
 */
using Excel = Microsoft.Office.Interop.Excel;
using VSTO = Microsoft.Office.Tools;
using Newtonsoft.Json;
using System.IO;
using System.Windows;
using Jalrator.Profit.Office.Client;

namespace Jalrator.Profit.Office.Analysis
{
	internal class SortSheetCommand: AppCommandExcel
	{
		#region Public Methods

		public override bool IsEnabled(object item)
		{
			return base.IsEnabled(item) && IsManagedDataSheetActive;
		}

		protected override bool OnExecute(object item)
		{
			ManagedDataSheet dataSheet = ActiveManagedDataSheet;
			if (dataSheet == null)
			{
				return false;
			}

			OnBeforeExecute();

			using (SortViewModel model = new SortViewModel(dataSheet))
			{
				SortWindow window = new SortWindow(model);

				if (window.ShowAppDialog())
				{
					using (ExcelTask.Create())
					{
						// Sorting runs inside an ExcelTask scope while the view model is still
						// alive, since the model is disposed only after this block.
						DataSheetUpdater.ApplySorting(dataSheet);
					}
				}
			}

			return true;
		}
		#endregion
	}
}
