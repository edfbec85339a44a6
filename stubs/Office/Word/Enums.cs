// Stand-in for the Office host API: the Word interop enums (Microsoft.Office.Interop.Word) that
// the project uses, with the type library's numbers.
namespace Microsoft.Office.Interop.Word
{
    public enum WdWindowState
    {
        wdWindowStateNormal = 0,
        wdWindowStateMaximize = 1,
    }

    public enum WdSaveOptions
    {
        wdDoNotSaveChanges = 0,
        wdSaveChanges = -1,
    }

    public enum WdExportFormat
    {
        wdExportFormatPDF = 17,
    }

    public enum WdExportOptimizeFor
    {
        wdExportOptimizeForPrint = 0,
    }

    public enum WdExportRange
    {
        wdExportAllDocument = 0,
    }

    public enum WdExportItem
    {
        wdExportDocumentContent = 0,
    }

    public enum WdExportCreateBookmarks
    {
        wdExportCreateNoBookmarks = 0,
    }
}
