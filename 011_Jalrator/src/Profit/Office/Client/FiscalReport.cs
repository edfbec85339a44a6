/*
 * Opens a document in a new Word instance, shows the window and passes the application and
 * document to AttachDotmFiles before bringing Word to the front. VariableExists tests, ignoring
 * case, whether a document holds a variable of a given name.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Word = Microsoft.Office.Interop.Word;

namespace Jalrator.Profit.Office.Client {
  public partial class FiscalReport {
    public static void StartFiscalReport(string filePath) {
      Word.Application wordApp = new Word.Application();
      Word.Documents fiscalReportDocs = wordApp.Documents;
      Word.Document fiscalReportDoc = fiscalReportDocs.Open(filePath);

      // Waits 2.5 seconds after opening, then maximizes and restores the window before making Word
      // visible.
      System.Threading.Thread.Sleep(2500);
      wordApp.WindowState = Word.WdWindowState.wdWindowStateMaximize;
      wordApp.WindowState = Word.WdWindowState.wdWindowStateNormal;
      wordApp.Visible = true;

      AttachDotmFiles(wordApp, fiscalReportDoc);

      wordApp.Activate();
    }

    private const string _cDotmVersionsInDotm = "DotmVersionsInDotm";
    private const string _cDotmVersionsInRtf = "DotmVersionsInRTF";
    private const string _cDotmVersion = "DotmVersion";
    private static bool VariableExists(string variableName, Word.Document dotmDocument) {
      return dotmDocument.Variables.Cast<Word.Variable>().Any(varaiable => string.Compare(varaiable.Name, variableName, StringComparison.OrdinalIgnoreCase) == 0);
    }
  }
}
