/*
 * Shows the sheet name in the primary bar's info text, only when that bar is used.
 */
namespace Jalrator.Profit.Office.Analysis
{
    static class ProgressTaskExtensions
    {
        public static void SetSheetName(this ProgressTask progress, string name)
        {
            if (progress.Primary.IsUsed)
            {
                progress.Primary.Info.Text = SR.DataSheet(name ?? SR.MissingDataSheet);
            }
        }
    }
}
