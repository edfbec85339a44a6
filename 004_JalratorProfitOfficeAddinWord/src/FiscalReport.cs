using System;
using System.Collections.Generic;
using System.Linq;

namespace Jalrator.Profit.Office.Addin.Word
{
    using Word = Microsoft.Office.Interop.Word;

    /// <summary>
    /// The fiscal templates (.dotm) that 011's FiscalReport attaches to Word as add-ins for a fiscal
    /// report: a template carries its version in its DotmVersion variable, the report names the
    /// versions it was made for in DotmVersionsInRTF (';' separated; without it any version fits).
    /// </summary>
    internal static class FiscalReport
    {
        /// <summary>
        /// True when a fiscal template for the report is loaded, so its macros can be run.
        /// </summary>
        internal static bool HasFiscalAddin(ManagedWordApp wordApp, ManagedDocument document)
        {
            return GetFiscalAddins(wordApp, document).Any();
        }

        /// <summary>
        /// Tells the fiscal template that the report closes and unloads the fiscal templates.
        /// </summary>
        internal static void Close(ManagedWordApp wordApp, ManagedDocument document)
        {
            List<Word.AddIn> fiscalAddins = GetFiscalAddins(wordApp, document);
            if (!fiscalAddins.Any())
                return;

            wordApp.NativeApplication.Run("ExternalDocumentClose");
            foreach (Word.AddIn addIn in fiscalAddins)
            {
                addIn.Installed = false;
                MarshalHelper.Release(addIn);
            }
        }

        private static List<Word.AddIn> GetFiscalAddins(ManagedWordApp wordApp, ManagedDocument document)
        {
            string[] reportVersions = Office.Client.FiscalReport.GetReportDotmVersions(document.NativeDocument);

            var fiscalAddins = new List<Word.AddIn>();
            Word.AddIns addIns = wordApp.NativeApplication.AddIns;
            // The templates are opened to read their variables; meanwhile the add-in does not take
            // them for documents of the user.
            wordApp.OpeningFiscalReport = true;
            try
            {
                foreach (Word.AddIn addIn in addIns)
                {
                    if (!addIn.Installed || !addIn.Name.EndsWith(".dotm", StringComparison.OrdinalIgnoreCase))
                        continue;

                    Word.Document dotmDocument = wordApp.NativeDocuments.Open(addIn.FullName, ReadOnly: true, Visible: false);
                    bool fits = Office.Client.FiscalReport.IsDotmForReport(dotmDocument, reportVersions);
                    dotmDocument.Close(Word.WdSaveOptions.wdDoNotSaveChanges);
                    MarshalHelper.Release(dotmDocument);

                    if (fits)
                        fiscalAddins.Add(addIn);
                }
            }
            finally
            {
                wordApp.OpeningFiscalReport = false;
                MarshalHelper.Release(addIns);
            }

            return fiscalAddins;
        }
    }
}
