/*
 * Debug command that is always enabled, even when Excel is not ready, and reports success without
 * performing any action.
 */
using VSTO = Microsoft.Office.Tools;
using Excel = Microsoft.Office.Interop.Excel;

namespace Jalrator.Profit.Office.Analysis
{
	internal class DebugTestCommand: AppCommandExcel
	{
		#region Public Methods

		public override bool IsEnabled(object item)
		{
			return true;
		}

		protected override bool OnExecute(object item)
		{
			return true;
		}

		#endregion
	}
}
