/*
 * Exercises the analysis commands of the add-in in Excel against analysis A1001 on the shared
 * AnalysisAddIn fixture. Because the fixture, its errors and its data folder are shared, the
 * constructor clears the errors and resets the view rows before each test. Tests that change view
 * or analysis files restore them in finally. Most tests close their workbook without saving, so
 * the next one starts with none open. Row reads columns A to C of one row, where numbers come back
 * as doubles and empty cells as null.
 */
using System.IO;
using System.Linq;
using Jalrator.Profit.Office;
using Jalrator.Profit.Office.Analysis;
using Xunit;
using Excel = Microsoft.Office.Interop.Excel;

/// <summary>
/// The analysis jobs through 005's own code in the Excel stand-in, against the server stand-in's
/// analysis A1001 (member M1 on view AN/OMZET: Klant, Jaar, Omzet; blocks of two rows).
/// </summary>
[Collection("AnalysisAddIn")]
public class AnalysisJobTests
{
    /// <summary>
    /// Five data rows land in rows 2 to 6 under the header in row 1, giving the data range A1:C6.
    /// </summary>
    private const string FiveRows = "[['Bakker Bouw BV',2025,12500.5],['Bakker Bouw BV',2026,14100.0],['Jansen Advies',2025,3200.25],['Jansen Advies',2026,2950.0],['Visser Transport',2026,8800.75]]";
    /// <summary>
    /// Each Omzet value from 1 to 10 occurs once, so a descending sort puts F (10) in row 2 and C
    /// (1) in row 11.
    /// </summary>
    private const string TenRows = "[['A',1,5],['B',1,9],['C',1,1],['D',1,7],['E',1,3],['F',1,10],['G',1,2],['H',1,8],['I',1,4],['J',1,6]]";

    private readonly AnalysisAddIn _addIn;

    public AnalysisJobTests(AnalysisAddIn addIn)
    {
        _addIn = addIn;
        // The ErrorLog collects every handled exception across tests; clearing it lets AssertNone
        // see only this test's errors.
        _addIn.Errors.Items.Clear();
        // The view file lives in the shared data folder, so the rows a previous test set are
        // replaced here.
        _addIn.SetServerRows(FiveRows);
    }

    [Fact]
    public void Opening_an_analysis_creates_and_fills_its_data_sheet()
    {
        var workbook = _addIn.OpenAnalysis();

        _addIn.Errors.AssertNone();
        Assert.True(workbook.IsValidated);
        var dataSheet = workbook.DataSheets.Single();
        Assert.Equal("Omzet", dataSheet.Name);
        var sheet = dataSheet.NativeSheet.Com;
        Assert.Equal(new object[] { "Klant", "Jaar", "Omzet" }, Row(sheet, 1));
        Assert.Equal(new object[] { "Bakker Bouw BV", 2025.0, 12500.5 }, Row(sheet, 2));
        Assert.Equal(new object[] { "Visser Transport", 2026.0, 8800.75 }, Row(sheet, 6));
        // Row 7 stays empty, which shows the sheet holds no more rows than the view has.
        Assert.Equal(new object[] { null, null, null }, Row(sheet, 7));
        Assert.Equal("#,##0.00", sheet.Range["C2"].NumberFormat);
        Assert.Equal("Omzet!A1:C6", dataSheet.MemberMetaData.DataRangeReference.TargetAddress);
        workbook.Close(false);
    }

    [Fact]
    public void Refreshing_all_sheets_sorts_fills_calculation_columns_and_extends_pivot_tables()
    {
        var workbook = _addIn.OpenAnalysis();
        var dataSheet = workbook.DataSheets.Single();
        var sheet = dataSheet.NativeSheet.Com;
        // The formula refers to the first data row; refreshing copies it down per data row, so row
        // 11 later holds =C11*2.
        dataSheet.AddCalculationFormula("Dubbel", "=C2*2");
        var sortColumn = new SortColumn { FieldId = "Omzet", Order = SortOrder.Descending };
        sortColumn.CellReference.TargetAddress = "Omzet!C1";
        dataSheet.MemberMetaData.SortColumns.Add(sortColumn);
        // The sort column is written to the admin sheet, where the refresh reads it.
        workbook.WriteMetaData(AdminDataSerializationType.MetaData);
        // The note sits two rows below the five-row data; after the refresh adds five rows it is
        // found five rows lower, 8 + 5 = 13.
        sheet.Range["D8"].Value = "Noot";
        dataSheet.InsertPivotTable("Draaitabel", false, true, "Grafiek");
        dataSheet.InsertPivotTable("Draaitabel2", true, false, null);
        // The ten rows are set only after the sheet is built, so the refresh is what brings them
        // in.
        _addIn.SetServerRows(TenRows);

        Assert.True(_addIn.Commands.UpdateAllSheets.Execute());

        _addIn.Errors.AssertNone();
        Assert.Equal(new object[] { "F", 1.0, 10.0 }, Row(sheet, 2));
        Assert.Equal(new object[] { "C", 1.0, 1.0 }, Row(sheet, 11));
        Assert.Equal("=C11*2", sheet.Range["D11"].Formula);
        Assert.Equal("Noot", sheet.Range["D13"].Value);
        Assert.Equal("Omzet!A1:C11", dataSheet.MemberMetaData.DataRangeReference.TargetAddress);
        // Draaitabel's source covers the calculation column D and ends at row 11, the last data
        // row.
        Assert.Equal("Omzet!R1C1:R11C4", PivotSource(workbook, "Draaitabel"));
        // Draaitabel2, inserted with true as its second argument, reaches row 13 where the moved
        // note is, and after saving it carries the extended tag checked below.
        Assert.Equal("Omzet!R1C1:R13C4", PivotSource(workbook, "Draaitabel2"));
        Assert.Equal("Grafiek", ((Excel.Chart)workbook.NativeWorkbook.Com.Charts[1]).Name);
        workbook.NativeWorkbook.Com.Save();
        string path = workbook.NativeWorkbook.Com.FullName;
        workbook.Close(false);
        // A fresh Application reads the saved file, so the tag is the one stored on disk.
        var reopened = (Excel.Worksheet)new Excel.Application().Workbooks.Open(path).Worksheets["Draaitabel2"];
        Assert.Equal(ManagedDataSheet.DataSheetPivotTableExtendedTag, ((Excel.PivotTables)reopened.PivotTables()).Item(1).Tag);
    }

    [Fact]
    public void Refreshing_again_keeps_one_calculation_cell_per_data_row()
    {
        var workbook = _addIn.OpenAnalysis();
        var dataSheet = workbook.DataSheets.Single();
        var sheet = dataSheet.NativeSheet.Com;
        dataSheet.AddCalculationFormula("Dubbel", "=C2*2");

        for (int i = 0; i < 3; i++)
        {
            Assert.True(_addIn.Commands.UpdateAllSheets.Execute());
        }

        _addIn.Errors.AssertNone();
        var formulas = Enumerable.Range(2, 10).Select(i => (string)sheet.Range["D" + i].Formula);
        // Rows 2 to 11 are read: after three refreshes D2 to D6 hold one formula each, and D7 to
        // D11 are empty, so repeated refreshes add no cells below the five data rows.
        Assert.Equal(Enumerable.Range(2, 5).Select(i => "=C" + i + "*2").Concat(Enumerable.Repeat("", 5)), formulas);
        workbook.Close(false);
    }

    [Fact]
    public void Refreshing_the_current_sheet_and_removing_all_data()
    {
        var workbook = _addIn.OpenAnalysis();
        var dataSheet = workbook.DataSheets.Single();
        var sheet = dataSheet.NativeSheet.Com;
        // Activating the sheet makes it the current sheet that UpdateCurrentSheet refreshes.
        sheet.Activate();
        _addIn.SetServerRows("[['Nieuw',2027,1.5]]");

        Assert.True(_addIn.Commands.UpdateCurrentSheet.Execute());
        Assert.Equal(new object[] { "Nieuw", 2027.0, 1.5 }, Row(sheet, 2));
        Assert.Equal("Omzet!A1:C3", dataSheet.MemberMetaData.DataRangeReference.TargetAddress);

        _addIn.SetServerRows(FiveRows);
        Assert.True(_addIn.Commands.UpdateAllSheets.Execute());
        // RemoveAllData runs after a full refresh of five rows, and afterwards row 2 is empty.
        Assert.True(_addIn.Commands.RemoveAllData.Execute());

        _addIn.Errors.AssertNone();
        Assert.Equal(new object[] { null, null, null }, Row(sheet, 2));
        Assert.Equal("Omzet!A1:C3", dataSheet.MemberMetaData.DataRangeReference.TargetAddress);
        workbook.Close(false);
    }

    [Fact]
    public void Restoring_column_headers_and_a_category_column()
    {
        var workbook = _addIn.OpenAnalysis();
        var dataSheet = workbook.DataSheets.Single();
        var sheet = dataSheet.NativeSheet.Com;
        sheet.Activate();
        // The header is overwritten so that RestoreColumnHeaders can be seen putting the field's
        // description back.
        sheet.Range["B1"].Value = "Boekjaar";
        var category = new Category(CategoryValueType.Numeric) { Description = "Grootte" };
        // The items are numeric with lower bounds 0 and 10000; they are written to the admin sheet
        // with the Categories serialization.
        category.Items.Add(new CategoryItem { Description = "Klein", MinValue2 = new CatValue(CategoryValueType.Numeric, 0m) });
        category.Items.Add(new CategoryItem { Description = "Groot", MinValue2 = new CatValue(CategoryValueType.Numeric, 10000m) });
        workbook.MetaData.Categories.Add(category);
        workbook.WriteMetaData(AdminDataSerializationType.Categories);

        Assert.True(_addIn.Commands.RestoreColumnHeaders.Execute());
        // The "#" in the category formula stands for the value cell; with C2 in its place, filling
        // the column down gives C6 in row 6.
        dataSheet.AddCalculationFormula(category.Description, category.Formula.Replace("#", "C2"));

        _addIn.Errors.AssertNone();
        Assert.Equal("Jaar", sheet.Range["B1"].Value);
        Assert.Equal("Grootte", sheet.Range["D1"].Value);
        Assert.Equal(category.Formula.Replace("#", "C6"), sheet.Range["D6"].Formula);
        // Deserializing the admin sheet shows the categories were stored in the workbook, not only
        // held in memory.
        var categories = AdminDataSheet.Deserialize(workbook.AdminSheet.NativeWorkSheet).MetaData.Categories;
        Assert.Equal(new[] { "Klein", "Groot" }, categories.Single().Items.Select(i => i.Description));
        workbook.Close(false);
    }

    [Fact]
    public void Generating_rebuilds_the_field_columns_after_the_view_changed()
    {
        var workbook = _addIn.OpenAnalysis();
        var dataSheet = workbook.DataSheets.Single();
        var sheet = dataSheet.NativeSheet.Com;
        dataSheet.AddCalculationFormula("Dubbel", "=C2*2");
        string viewFile = Path.Combine(_addIn.DataFolder, "views", "AN", "OMZET.json");
        string view = File.ReadAllText(viewFile);
        try
        {
            // The view gets a fourth field, Land, and two rows with values for it; the original
            // text is put back in finally.
            var json = Newtonsoft.Json.Linq.JObject.Parse(view);
            ((Newtonsoft.Json.Linq.JArray)json["Fields"]).Add(Newtonsoft.Json.Linq.JObject.Parse("{Id:'Land',Description:'Land',DataType:2}"));
            json["Rows"] = Newtonsoft.Json.Linq.JArray.Parse("[['A',1,5,'NL'],['B',2,6,'BE']]");
            File.WriteAllText(viewFile, json.ToString());

            // Regenerating puts Land in column D and moves the calculation column to E, keeping
            // its formula per row; the data range A1:D3 covers the header and two rows without E.
            Assert.True(_addIn.Commands.GenerateAllSheets.Execute(workbook));
        }
        finally
        {
            File.WriteAllText(viewFile, view);
        }

        _addIn.Errors.AssertNone();
        Assert.Equal(new object[] { "Klant", "Jaar", "Omzet", "Land", "Dubbel" }, ((object[,])sheet.Range["A1:E1"].Value).Cast<object>());
        Assert.Equal(new object[] { "B", 2.0, 6.0, "BE", null }, ((object[,])sheet.Range["A3:E3"].Value).Cast<object>());
        Assert.Equal("=C3*2", sheet.Range["E3"].Formula);
        Assert.Equal("Omzet!A1:D3", dataSheet.MemberMetaData.DataRangeReference.TargetAddress);
        workbook.Close(false);
    }

    [Fact]
    public void Members_follow_the_server_and_a_deleted_data_sheet_is_made_again()
    {
        string analysisFile = Path.Combine(_addIn.DataFolder, "analyses", "A1001", "analysis.json");
        string analysis = File.ReadAllText(analysisFile);
        var json = Newtonsoft.Json.Linq.JObject.Parse(analysis);
        ((Newtonsoft.Json.Linq.JArray)json["Members"]).Add(Newtonsoft.Json.Linq.JObject.Parse("{MemberId:'M2',View:'AN/OMZET'}"));
        ManagedWorkbook workbook;
        try
        {
            File.WriteAllText(analysisFile, json.ToString());
            workbook = _addIn.OpenAnalysis();
            Assert.Equal(new[] { "Omzet", "Omzet (2)" }, workbook.DataSheets.Select(i => i.Name).OrderBy(i => i));
        }
        finally
        {
            File.WriteAllText(analysisFile, analysis);
        }

        // The user deletes the sheet; Excel activates the next one, whose check drops the data
        // sheet (and says so).
        var deleted = workbook.DataSheets.Single(i => i.Name == "Omzet").NativeSheet.Com;
        deleted.Activate();
        _addIn.Errors.Items.Clear();
        deleted.Delete();
        // Deleting the active sheet yields exactly one MessageException, which is cleared so that
        // AssertNone checks only the update.
        Assert.IsType<MessageException>(_addIn.Errors.Items.Single());
        _addIn.Errors.Items.Clear();
        // With the server back to one member, the update drops the M2 sheet and makes the M1 sheet
        // again as "Omzet".
        bool updated = _addIn.Commands.UpdateAllSheets.Execute();

        _addIn.Errors.AssertNone();
        Assert.True(updated);
        Assert.Equal("Omzet", workbook.DataSheets.Single().Name);
        Assert.Equal("M1", workbook.DataSheets.Single().MemberMetaData.MemberId);
        Assert.DoesNotContain("Omzet (2)", workbook.GetSheetNames());
        // A6 holding the fifth row shows the remade sheet was filled as well.
        Assert.Equal("Visser Transport", workbook.DataSheets.Single().NativeSheet.Com.Range["A6"].Value);
        workbook.Close(false);
    }

    [Fact]
    public void Saving_in_profit_uploads_the_workbook_and_releases_the_lock()
    {
        var workbook = _addIn.OpenAnalysis();
        string analysisFile = Path.Combine(_addIn.DataFolder, "analyses", "A1001", "Omzet per klant.xlsb");

        // The command asks nothing when sensitive data is kept; its window-free part is the save
        // itself (the command's method holds a WPF message box, which does not load here).
        var save = typeof(SaveInProfitCommand).GetMethod("Save", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
        using (var task = ExcelTask.Create())
        {
            save.Invoke(_addIn.Commands.SaveInProfitWithSensitiveData, new object[] { workbook, task, new ProgressTask() });
        }

        _addIn.Errors.AssertNone();
        // The workbook is closed by the save, leaving Excel with none open.
        Assert.Equal(0, _addIn.Excel.Workbooks.Count);
        // The uploaded file starts with 'P', as an .xlsb does, being a zip container.
        Assert.Equal((byte)'P', File.ReadAllBytes(analysisFile)[0]);
        Assert.False(_addIn.Server.Store.HasLock("analysis:A1001", "jan"));
        var uploaded = (Excel.Worksheet)new Excel.Application().Workbooks.Open(analysisFile).Worksheets["Omzet"];
        Assert.Equal("Klant", uploaded.Range["A1"].Value);
        // The uploaded workbook keeps the header but has no data in row 2.
        Assert.Null(uploaded.Range["A2"].Value);
    }

    [Fact]
    public void An_unattended_run_reports_whether_the_refresh_succeeded()
    {
        // With unattended set in the startup file, opening runs the refresh, writes a result file
        // next to the workbook and closes it again.
        string good = _addIn.CreateAnalysisWorkbook("A1001", true);
        _addIn.Excel.Workbooks.Open(good);

        string folder = Path.Combine(_addIn.DataFolder, "analyses", "A1009");
        Directory.CreateDirectory(folder);
        // A1009's only member uses view AN/ONBEKEND instead of AN/OMZET, and its result reports
        // failure.
        File.WriteAllText(Path.Combine(folder, "analysis.json"), "{SystemId:'AN',File:'x.xlsb',Members:[{MemberId:'M1',View:'AN/ONBEKEND'}]}");
        string broken = _addIn.CreateAnalysisWorkbook("A1009", true);
        _addIn.Excel.Workbooks.Open(broken);

        var result = new ProcessResult();
        result.Load(ProcessResult.GetResultFilePath(good));
        Assert.True(result.Success);
        result.Load(ProcessResult.GetResultFilePath(broken));
        Assert.False(result.Success);
        Assert.Equal(new string[0], _addIn.Excel.Workbooks.Cast<Excel.Workbook>().Select(i => i.Name));

        // The refreshed workbook opens again from what its admin sheet holds.
        _addIn.Errors.Items.Clear();
        _addIn.Excel.Workbooks.Open(good);
        var workbook = _addIn.ManagedExcel.ActiveManagedWoorkbook;
        _addIn.Errors.AssertNone();
        Assert.True(workbook.IsValidated);
        // The data range found on reopening is the one the unattended refresh stored: the header
        // and five rows.
        Assert.Equal("Omzet!A1:C6", workbook.DataSheets.Single().MemberMetaData.DataRangeReference.TargetAddress);
        Assert.Equal("Visser Transport", workbook.DataSheets.Single().NativeSheet.Com.Range["A6"].Value);
        workbook.Close(false);
    }

    private static object[] Row(Excel.Worksheet sheet, int row)
    {
        // The range value is a two-dimensional array; Cast flattens its three cells in column
        // order A, B, C.
        return ((object[,])sheet.Range["A" + row + ":C" + row].Value).Cast<object>().ToArray();
    }

    private static string PivotSource(ManagedWorkbook workbook, string sheetName)
    {
        var sheet = (Excel.Worksheet)workbook.NativeWorkbook.Com.Worksheets[sheetName];
        // SourceData gives the first pivot table's source in R1C1 notation, as the asserts expect
        // it.
        return (string)((Excel.PivotTables)sheet.PivotTables()).Item(1).SourceData;
    }
}
