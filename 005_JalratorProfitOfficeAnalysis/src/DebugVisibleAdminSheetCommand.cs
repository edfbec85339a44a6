/*
 * Debug command that toggles the active workbook's admin sheet between visible and very hidden; it
 * is enabled only while a managed data sheet is active.
 */
using Jalrator.Profit.Office.Client;
using Excel = Microsoft.Office.Interop.Excel;

namespace Jalrator.Profit.Office.Analysis
{
	internal class DebugVisibleAdminSheetCommand: AppCommandExcel
	{
		#region Public Methods

		public override bool IsEnabled(object item)
		{
			return base.IsEnabled(item) && IsManagedDataSheetActive;
		}

		protected override bool OnExecute(object item)
		{
			ManagedWorkbook managedWorkbook = ActiveManagedWoorkbook;
			if (managedWorkbook == null)
			{
				return false;
			}

			AdminDataSheet adminSheet = managedWorkbook.AdminSheet;

			C<Excel.Worksheet> nativeAdminSheet = adminSheet.NativeWorkSheet;

			// Only a fully visible sheet is hidden. Hidden and very hidden sheets both become
			// visible, so a very hidden sheet returns to very hidden after two runs.
			if (nativeAdminSheet.Com.Visible == Excel.XlSheetVisibility.xlSheetVisible)
			{
				nativeAdminSheet.Com.Visible = Excel.XlSheetVisibility.xlSheetVeryHidden;
			}
			else
			{
				nativeAdminSheet.Com.Visible = Excel.XlSheetVisibility.xlSheetVisible;
			}

			return true;
		}

		#endregion
	}
}
