using System.Collections.Generic;
using System.IO;
using System.Linq;
using Word = Microsoft.Office.Interop.Word;

namespace Jalrator.Profit.Office.Client {
  public partial class FiscalReport {
    /// <summary>
    /// Loads the fiscal templates (.dotm) beside the report into Word as add-ins. The report names
    /// the template versions it was made for in its DotmVersionsInRTF variable, separated by ';';
    /// a template whose DotmVersion is not among them is skipped. Without that variable every
    /// template with a DotmVersion is loaded.
    /// </summary>
    private static void AttachDotmFiles(Word.Application wordApp, Word.Document fiscalReportDoc) {
      string folder = Path.GetDirectoryName(fiscalReportDoc.FullName);
      string[] reportVersions = GetReportDotmVersions(fiscalReportDoc);

      var dotmFiles = new List<string>();
      foreach (string dotmFile in Directory.GetFiles(folder, "*.dotm")) {
        Word.Document dotmDocument = wordApp.Documents.Open(dotmFile, ReadOnly: true);
        bool fits = IsDotmForReport(dotmDocument, reportVersions);
        dotmDocument.Close(Word.WdSaveOptions.wdDoNotSaveChanges);
        MarshalHelper.Release(dotmDocument);

        if (fits)
          dotmFiles.Add(dotmFile);
      }

      Word.AddIns addIns = wordApp.AddIns;
      foreach (string dotmFile in dotmFiles)
        addIns.Add(dotmFile, true);
      MarshalHelper.Release(addIns);
    }

    /// <summary>
    /// The template versions the report was made for (its DotmVersionsInRTF variable); null when
    /// it names none, so that any version fits.
    /// </summary>
    public static string[] GetReportDotmVersions(Word.Document fiscalReportDoc) {
      return VariableExists(_cDotmVersionsInRtf, fiscalReportDoc)
        ? fiscalReportDoc.Variables[_cDotmVersionsInRtf].Value.Split(';').Select(v => v.Trim()).ToArray()
        : null;
    }

    /// <summary>
    /// True when the template carries a DotmVersion that is among the report's versions.
    /// </summary>
    public static bool IsDotmForReport(Word.Document dotmDocument, string[] reportVersions) {
      string dotmVersion = VariableExists(_cDotmVersion, dotmDocument) ? dotmDocument.Variables[_cDotmVersion].Value : null;
      return dotmVersion != null && (reportVersions == null || reportVersions.Contains(dotmVersion));
    }
  }
}
