/*
 * Sends files to a printer by three routes. PDF files go through the shell PrintTo verb, one
 * process per copy. Every other extension goes through a new Word instance driven over COM.
 * PrintWithDialog lets the user pick a printer before handing the file to the shell. Failures in
 * the Word and dialog routes are shown to the user and logged rather than thrown.
 */
using System;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using System.Windows.Forms;
using Word = Microsoft.Office.Interop.Word;
using WinForms = System.Windows.Forms;

namespace Jalrator.Profit.Office.Client {
  public class FilePrinter {
    /// <summary>
    /// Prints the specified filename on the specified printer.
    /// Prints in pdf or docx format.
    /// Other files are printed through Word.
    /// </summary>
    public static async Task Print(string fileName, string printer, int copies) {
      // The match is case-sensitive, so report.PDF takes the Word route; .doc, .docx and all other
      // extensions share the same call.
      switch (Path.GetExtension(fileName)) {
        case ".pdf":
          await PrintPdfAsync(fileName, printer, copies);
          break;
        case ".doc":
        case ".docx":
          await PrintWordAsync(fileName, printer, copies);
          break;
        default:
          await PrintWordAsync(fileName, printer, copies);
          break;
      }
    }
    public static async Task PrintWithDialog(string printer, string localfilePath) {
      // The dialog runs inside Task.Run; the chosen printer name is passed quoted to the file's
      // PrintTo verb, and cancelling prints nothing.
      await Task.Run(() => {
        try {
          using (PrintDialog print = new PrintDialog()) {
            print.PrinterSettings.PrinterName = printer;
            if (print.ShowDialog() == DialogResult.OK) {
              var printProcess = new System.Diagnostics.ProcessStartInfo(localfilePath) {
                Arguments = "\"" + print.PrinterSettings.PrinterName + "\"",
                CreateNoWindow = true,
                WindowStyle = System.Diagnostics.ProcessWindowStyle.Hidden,
                UseShellExecute = true,
                Verb = "PrintTo"
              };
              System.Diagnostics.Process.Start(printProcess);
            }
          }
        } catch (Exception ex) {
          FriendlyMessageBox.ShowFriendlyMessage(SR.PrintingFailed, ex);
          WriteLog.WriteErrorLog("Somthing went wrong with printing the file", ex);
        }
      });
    }
    /// <summary>
    /// Starts the PrintTo handler once per copy, so copies of 0 or less print nothing.
    /// </summary>
    private static async Task PrintPdfAsync(string fileName, string printer, int copies) {
      FileInfo info = new FileInfo(fileName);

      var startInfo = new System.Diagnostics.ProcessStartInfo() {
        Arguments = "\"" + printer + "\"",
        Verb = "PrintTo",
        FileName = info.FullName,
        CreateNoWindow = false,
        WindowStyle = System.Diagnostics.ProcessWindowStyle.Normal
      };
      for (int i = 0; i < copies; i++) {
        var p = new System.Diagnostics.Process() { StartInfo = startInfo };
        p.Start();
        p.WaitForInputIdle();

        // Gives the handler five seconds to spool the job before asking its window to close; if
        // that request is refused, the process is killed.
        await Task.Delay(5000);
        if (!p.CloseMainWindow())
          p.Kill();
      }
    }
    /// <summary>
    /// Opens the document in a new Word instance, prints the requested copies through PrintOut and
    /// closes it; the finally block quits Word and releases the COM objects even when the printer
    /// setup call fails.
    /// </summary>
    private static async Task PrintWordAsync(string fileName, string printer, int copies) {
      Word._Application wordInstance = new Word.Application();

      FileInfo info = new FileInfo(fileName);
      object fileObject = info.FullName;
      object oMissing = System.Reflection.Missing.Value;

      //Prevent that the chanching of the default printer is saved in the user settings
      object oWordBasic = wordInstance.WordBasic;
      Object[] oParms1 = new Object[] { printer, 1 };
      String[] oArgNames = new String[] {"Printer", "DoNotSetAsSysDefault"};

      try {
        // Called by reflection on the WordBasic object, with the values in oParms1 matched to the
        // names in oArgNames by position.
        oWordBasic.GetType().InvokeMember("FilePrintSetup",
          BindingFlags.InvokeMethod,
          null,
          oWordBasic,
          oParms1,
          null,
          null,
          oArgNames);

        await Task.Run(() => {
          try {
            Word.Document document = wordInstance.Documents.Open(
            ref fileObject, ref oMissing, ref oMissing, ref oMissing,
            ref oMissing, ref oMissing, ref oMissing, ref oMissing,
            ref oMissing, ref oMissing, ref oMissing, ref oMissing,
            ref oMissing, ref oMissing, ref oMissing, ref oMissing);
            document.Activate();

            object copiesObject = copies;
            ((Word._Document)document).PrintOut(ref oMissing, ref oMissing, ref oMissing, ref oMissing,
                ref oMissing, ref oMissing, ref oMissing, ref copiesObject, ref oMissing,
                ref oMissing, ref oMissing, ref oMissing, ref oMissing, ref oMissing,
                ref oMissing, ref oMissing, ref oMissing, ref oMissing);

            oMissing = System.Reflection.Missing.Value;
            ((Word._Document)document).Close(ref oMissing, ref oMissing, ref oMissing);
            MarshalHelper.Release(document);

          } catch (Exception ex) {
            // Errors while opening or printing are handled inside the task, so the await does not
            // throw and the outer catch sees only printer-setup failures.
            FriendlyMessageBox.ShowFriendlyMessage(SR.PrintingFailed, ex);
            WriteLog.WriteErrorLog(ex);
          }
        });
      } catch (Exception ex) {
        FriendlyMessageBox.ShowFriendlyMessage(SR.PrintingFailed, ex);
        WriteLog.WriteErrorLog("Somthing went wrong with printing the file", ex);
      } finally {
        MarshalHelper.Release(oWordBasic);
        oWordBasic = null;
        wordInstance.Quit(ref oMissing, ref oMissing, ref oMissing);
        MarshalHelper.Release(wordInstance);
        wordInstance = null;
        // Forces a collection so the remaining COM wrappers for Word are cleaned up.
        GC.Collect();
      }
    }
  }
}
