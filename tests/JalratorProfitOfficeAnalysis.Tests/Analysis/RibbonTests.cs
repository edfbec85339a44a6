/*
 * Drives the add-in from the shared AnalysisAddIn fixture, through its ribbon and through plain
 * Excel actions. It then checks the ribbon's tab visibility and button enabled state, the sheet
 * cells and the fixture's error list. The constructor empties that error list and loads two server
 * rows before each test, so every test starts from the same data. Tests that need other rows set
 * them again themselves. The workbook tests close their analysis without saving at the end, so
 * later tests in the collection don't see it.
 */
using System.Linq;
using Jalrator.Profit.Office.Analysis;
using Xunit;
using Excel = Microsoft.Office.Interop.Excel;

/// <summary>
/// The ribbon ThisAddIn binds to Commands (tab, enabled state, clicks) and the workbook events it
/// follows, on the add-in started in the Excel stand-in.
/// </summary>
[Collection("AnalysisAddIn")]
public class RibbonTests
{
    private readonly AnalysisAddIn _addIn;

    public RibbonTests(AnalysisAddIn addIn)
    {
        _addIn = addIn;
        // Errors belongs to the fixture shared by the whole collection, so it must be cleared here
        // or AssertNone would report errors left by an earlier test.
        _addIn.Errors.Items.Clear();
        _addIn.SetServerRows("[['Bakker Bouw BV',2025,12500.5],['Jansen Advies',2026,2950.0]]");
    }

    [Fact]
    public void The_tab_and_the_buttons_follow_the_active_workbook_and_sheet()
    {
        MainRibbon ribbon = Globals.Ribbons.MainRibbon;
        ManagedWorkbook workbook = _addIn.OpenAnalysis();
        // Activating the data sheet is what the enabled checks of the current-sheet button below
        // rely on.
        workbook.DataSheets.Single().NativeSheet.Com.Activate();
        Assert.True(ribbon.profitAnalysisTab.Visible);
        Assert.True(ribbon.saveInProfitButton.Enabled);
        Assert.True(ribbon.updateCurrentSheetButton.Enabled);

        ((Excel.Worksheet)workbook.NativeWorkbook.Com.Worksheets.Add()).Activate();
        // A plain added sheet is not a data sheet, so updating the current sheet turns off, while
        // updating all sheets stays on for the workbook.
        Assert.False(ribbon.updateCurrentSheetButton.Enabled);
        Assert.True(ribbon.updateAllSheetsButton.Enabled);

        Excel.Workbook other = _addIn.Excel.Workbooks.Add();
        // A workbook that is not an analysis hides the tab. Closing it returns activation to the
        // analysis, and the tab shows again.
        Assert.False(ribbon.profitAnalysisTab.Visible);
        Assert.False(ribbon.saveInProfitButton.Enabled);
        other.Close(false);
        Assert.True(ribbon.profitAnalysisTab.Visible);

        workbook.Close(false);
        _addIn.Errors.AssertNone();
    }

    [Fact]
    public void A_click_runs_the_command_of_the_button()
    {
        ManagedWorkbook workbook = _addIn.OpenAnalysis();
        Excel.Worksheet sheet = workbook.DataSheets.Single().NativeSheet.Com;
        sheet.Activate();
        // The rows are changed after opening, so the click can be seen to fetch the new row into
        // A2.
        _addIn.SetServerRows("[['Nieuw',2027,1.5]]");

        Globals.Ribbons.MainRibbon.updateCurrentSheetButton.PerformClick();
        Assert.Equal("Nieuw", sheet.Range["A2"].Value);
        Globals.Ribbons.MainRibbon.removeAllDataButton.PerformClick();
        // Removing all data empties the data rows, so A2 reads back null.
        Assert.Null(sheet.Range["A2"].Value);

        _addIn.Errors.AssertNone();
        workbook.Close(false);
    }

    [Fact]
    public void A_formula_typed_into_a_calculation_column_fills_its_data_rows()
    {
        ManagedWorkbook workbook = _addIn.OpenAnalysis();
        Excel.Worksheet sheet = workbook.DataSheets.Single().NativeSheet.Com;

        sheet.Range["D1"].Value = "Dubbel";
        // A formula typed into the first data row of a calculation column is expected to be copied
        // down with its relative reference shifted, so D3 holds =C3*2.
        sheet.Range["D2"].Value = "=C2*2";

        _addIn.Errors.AssertNone();
        Assert.Equal("=C3*2", sheet.Range["D3"].Formula);
        workbook.Close(false);
    }

    [Fact]
    public void Commands_made_without_a_managed_Excel_dispose_without_disconnecting()
    {
        // A null managed Excel must not make Dispose throw; the test passes as long as no
        // exception escapes.
        new Commands(null).Dispose();
    }
}
