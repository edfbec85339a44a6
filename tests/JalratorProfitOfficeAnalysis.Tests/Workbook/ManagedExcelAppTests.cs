/*
 * Checks that disposing an AnalysisWorkbook stops its managed Excel app from raising
 * ActiveSheetChanged; activating the admin sheet afterwards must leave the counter at 0.
 */
using Xunit;
using Excel = Microsoft.Office.Interop.Excel;

public class ManagedExcelAppTests
{
    [Fact]
    public void A_disposed_app_no_longer_follows_the_active_sheet()
    {
        var analysis = new AnalysisWorkbook();
        int changes = 0;
        analysis.ManagedExcel.ActiveSheetChanged += (s, e) => changes++;
        var adminSheet = (Excel.Worksheet)analysis.Excel.ActiveWorkbook.Worksheets["JalratorAdminSheet"];

        analysis.Dispose();
        adminSheet.Activate();

        Assert.Equal(0, changes);
    }
}
