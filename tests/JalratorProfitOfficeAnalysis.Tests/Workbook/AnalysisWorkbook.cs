/*
 * Builds a managed analysis workbook for tests. Its admin sheet and data sheet are filled cell by
 * cell, and a metadata member ties three field IDs to the header cells B2, C2 and D2. The order
 * matters: the native sheets are filled first, then wrapped by ManagedWorkbook.Create with a
 * maintenance startup info for environment TEST. Next the member, with its field columns and data
 * range, is added to the metadata. Only then is the data sheet created and registered. Dispose
 * releases the managed workbook before the managed Excel it was created from.
 */
using System;
using Jalrator.AnalysisServiceReference;
using Jalrator.Profit.Office.Analysis;
using Jalrator.Profit.Office.Client;
using Excel = Microsoft.Office.Interop.Excel;

/// <summary>
/// An analysis workbook in the Excel stand-in: the admin sheet and a data sheet "Data" whose
/// fields CODE, NAME and AMOUNT have their headers in B2:D2, data in B3:D4 and a calculation
/// column in E.
/// </summary>
internal sealed class AnalysisWorkbook : IDisposable
{
    public AnalysisWorkbook()
    {
        // The startup info below names environment TEST, so a setting for it is put into the
        // settings singleton first.
        SettingsManager.Instance.PccSettings.EnvironmentSettings["TEST"] = new EnvironmentSetting { EnvironmentId = "TEST", WebServiceUrl = "http://127.0.0.1:1/" };

        Excel = new Excel.Application();
        ManagedExcel = ManagedExcelApp.Create(Excel);
        Excel.Workbook workbook = Excel.Workbooks.Add();
        ((Excel.Worksheet)workbook.Worksheets[1]).Name = "JalratorAdminSheet";
        var sheet = (Excel.Worksheet)workbook.Worksheets.Add();
        sheet.Name = "Data";
        // E2 gets a header but no field column, so Calc becomes a column without a field ID. The
        // data stays in B3:D4, which leaves column E empty.
        sheet.Range["B2:E2"].Value = new object[,] { { "Code", "Name", "Amount", "Calc" } };
        sheet.Range["B3:D4"].Value = new object[,] { { "A1", "First", 1 }, { "A2", "Second", 2 } };

        Workbook = ManagedWorkbook.Create(ManagedExcel, workbook.WrapReference(),
            new AnalysisStartupInfo("TEST", "SYS", "ANALYSIS", AnalysisStartupMode.Maintenance, false, false, false));

        var member = new AnalysisMemberMetaData(new AnalysisMemberMetaDataDto
        {
            MemberId = "M1",
            View = new AnalysisMemberViewMetaDataDto
            {
                SystemId = "SYS",
                ViewId = "V1",
                Description = "View",
                Fields = new[] { Field("CODE", "Article code"), Field("NAME", "Name"), Field("AMOUNT", "Amount") },
            },
        });
        AddFieldColumn(member, "CODE", "Data!B2");
        AddFieldColumn(member, "NAME", "Data!C2");
        AddFieldColumn(member, "AMOUNT", "Data!D2");
        // The data range covers the header row and both data rows, B2 through D4.
        member.DataRangeReference.TargetAddress = "Data!B2:D4";
        Workbook.MetaData.Members.Add(member);

        DataSheet = new ManagedDataSheet(Workbook, sheet.WrapReference(), member);
        Workbook.RegisterDataSheet(DataSheet);
    }

    public ManagedDataSheet DataSheet { get; private set; }

    public Excel.Application Excel { get; private set; }

    public ManagedExcelApp ManagedExcel { get; private set; }

    public ManagedWorkbook Workbook { get; private set; }

    public void Dispose()
    {
        Workbook.Dispose();
        ManagedExcel.Dispose();
    }

    private static void AddFieldColumn(AnalysisMemberMetaData member, string fieldId, string address)
    {
        var column = new FieldColumn { FieldId = fieldId };
        column.FieldCellReference.TargetAddress = address;
        member.FieldColumns.Add(column);
    }

    private static AnalysisDataSourceFieldMetaDataDto Field(string id, string description)
    {
        // Description and ColumnHeader are equal here, so any difference a field list shows comes
        // from the header text on the sheet.
        return new AnalysisDataSourceFieldMetaDataDto { Id = id, Description = description, ColumnHeader = description };
    }
}
