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

    /// <summary>
    /// Only the PDF member is declared, while Word's enum also has wdExportFormatXPS.
    /// </summary>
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

namespace Microsoft.Office.Interop.Word
{
    public enum WdFieldType
    {
        wdFieldEmpty = -1,
    }

    public enum WdColor
    {
        wdColorAutomatic = -16777216,
        wdColorBlue = 16711680,
    }

    public enum WdColorIndex
    {
        wdNoHighlight = 0,
        wdAuto = 0,
        wdYellow = 7,
        wdRed = 6,
    }

    public enum WdStoryType
    {
        wdMainTextStory = 1,
    }

    public enum WdCursorType
    {
        wdCursorWait = 0,
        wdCursorIBeam = 1,
        wdCursorNormal = 2,
    }
}
