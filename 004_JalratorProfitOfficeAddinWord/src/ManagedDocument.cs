using System;
using System.IO;
using System.Runtime.InteropServices;
using Jalrator.Profit.Office.Addin.Client;
using Jalrator.Profit.Office.Client;
using Microsoft.Office.Interop.Word;
using Microsoft.Office.Core;

namespace Jalrator.Profit.Office.Addin.Word
{
    using Word = Microsoft.Office.Interop.Word;

    internal partial class ManagedDocument : IManagedItem, IDisposable
    {
        #region Private Fields

        private Word.Document _nativeDocument;
        private readonly ManagedWordApp _wordApp;

        private const string DocxExtension = ".docx";
        private const string PdfExtention = ".pdf";

        #endregion

        #region Constructor and Destructor

        private ManagedDocument(ManagedWordApp wordApp, Word.Document nativeDocument)
        {
            _wordApp = wordApp;
            _nativeDocument = nativeDocument;
        }

        protected void Dispose(bool disposing)
        {
            // Are we being called by the Client?
            if (disposing)
            {
                // Only an explicit Dispose releases the COM document; the finalizer path does
                // nothing.
                MarshalHelper.Release(_nativeDocument);
                _nativeDocument = null;
            }
            // Otherwise, we are being called by the Runtime.
        }

        public void Dispose()
        {
            // Call the destructor that is only executed
            // when called by the Client.
            Dispose(true);

            // Suppress the automatic call to Object.Finalize() by
            // the runtime. It will handle cleanup of the unmanaged resources itself.
            GC.SuppressFinalize(this);
        }

        ~ManagedDocument()
        {
            // Call the destructor that is only executed by the Runtime.
            Dispose(false);
        }

        #endregion

        #region IManagedItem implementation

        /// <summary>
        /// Saves the document and returns the path to the file with he PDF or DocX extension in the temp folder.
        /// That file can be used to Upload it
        /// </summary>
        public string Save()
        {
            // Check if the document should be converted to PDF:
            bool saveAsPdf = false;
            if (DocumentSettings != null)
            {
                // Any value above zero selects PDF; zero or below keeps the Word format.
                saveAsPdf = DocumentSettings.SaveAsPdf > 0;
            }

            // Save the document in the original Format
            string nativeDocumentPath = _nativeDocument.FullName;
            int originalFormat = (int)WdSaveFormat.wdFormatDocumentDefault;

            // A read-only document is handled like a new one, so it is saved to a temp copy and
            // never over its own path.
            bool isNewDocument = ((!File.Exists(nativeDocumentPath)) | _nativeDocument.ReadOnly);
            string docFilename;
            
            if (isNewDocument)
            {
                // Create a file path with a the docx extention in the temp folder
                string guessName = FileUtil.GetTempFilePath(_nativeDocument.Name);
                docFilename = FileUtil.NextAvailableFilename(Path.ChangeExtension(guessName, DocxExtension));
                // Delete the old file if it exists
                if (File.Exists(docFilename))
                    File.Delete(docFilename);
                // After SaveAs the open document points at the temp file, so later saves go there
                // and not to the original location.
                _nativeDocument.SaveAs(docFilename, WdSaveFormat.wdFormatDocumentDefault);
            }
            else
            {
                docFilename = nativeDocumentPath;
                originalFormat = _nativeDocument.SaveFormat;
                // Saving only pending changes ensures the copy made below reads the current
                // content from disk.
                if (!_nativeDocument.Saved)
                    _nativeDocument.Save();
            }

            try
            {
                // Convert to the actual final file:
                string outputFile = FileUtil.GetTempFilePath(Path.GetFileName(docFilename));
                if (saveAsPdf)
                    outputFile = Path.ChangeExtension(outputFile, PdfExtention);
                if (File.Exists(outputFile))
                    File.Delete(outputFile);

                // The fiscal add-in is told the document closed before the copy is made and
                // reopened after it; these two calls must stay paired.
                if (DocumentSettings != null && DocumentSettings.FiscalReport && FiscalReport.HasFiscalAddin(_wordApp, this))
                    _wordApp.NativeApplication.Run("ExternalDocumentClose");
                // The conversion runs on a hidden second document built from the saved file, so
                // the user's document keeps its path and format.
                Word.Document copyDocument = _wordApp.NativeDocuments.Add(docFilename, Type.Missing, Type.Missing, false);
                // Without PDF the copy keeps the format read from the existing file; a new
                // document uses the default format.
                copyDocument.SaveAs(outputFile, saveAsPdf ? (int)WdSaveFormat.wdFormatPDF : originalFormat);
                object saveChanges = WdSaveOptions.wdDoNotSaveChanges;
                copyDocument.Close(ref saveChanges);
                if (DocumentSettings != null && DocumentSettings.FiscalReport && FiscalReport.HasFiscalAddin(_wordApp, this))
                    _wordApp.NativeApplication.Run("ExternalDocumentOpenNoRefresh");
                MarshalHelper.Release(copyDocument);

                // Return
                return outputFile;
            }
            catch (Exception ex)
            {
                // Any failure, including one in the fiscal add-in calls, is wrapped with the
                // save-failed message and the inner exception.
                throw new ApplicationException(SR.FileSaveFailed, ex);
            }
        }

        public string FullName
        {
            get
            {
                try
                {
                    return _nativeDocument.FullName;
                }
                catch (Exception)
                {
                    // When saving a new document it is unsaved and the fullname throws an exception
                    return string.Empty;
                }
            }
        }

        public bool Saved
        {
            get { return _nativeDocument.Saved; }
            set { _nativeDocument.Saved = value; }
        }
        #endregion

        #region Static methods


        internal static ManagedDocument Create(ManagedWordApp wordApp, Word.Document nativeDocument)
        {

            ManagedDocument document = new ManagedDocument(wordApp, nativeDocument);
            // hack to get the properties (Word doesn't return an object that supports IDispatch when
            // getting the custom properties via the _nativeDocument reference... 
            DocumentProperties properties = (DocumentProperties)nativeDocument.CustomDocumentProperties;
            if (properties != null)
            {
                // Load the document properties are read:
                DocumentSettings settings = DocumentSettings.Load(properties);
                // Settings are cleared from the custom properties once loaded, and the document is
                // marked saved so that clearing does not count as a user change.
                if (settings != null)
                {
                    DocumentSettings.ClearProperties(properties);
                    document.DocumentSettings = settings;
                    document.Saved = true;
                }

                // Released only when it was non-null; the settings object does not hold it.
                MarshalHelper.Release(properties);
            }

            return document;
        }


        #endregion

        /// <summary>
        /// Yes updates in Profit, No closes without it, and Cancel stops the close and skips the
        /// lock release.
        /// </summary>
        public void OnClose(ref bool cancel)
        {
            // Update in Profit:
            if (DocumentSettings != null && !Saved)
            {
                bool? result = MessageBoxHelper.ConfirmYesNoCancel(SR.SaveInProfit, true);
                if (result == true) // Save now
                    AppCommands.UpdateInProfitCommand.Execute(false);
                else if (result == null)
                {
                    cancel = true;
                    return;
                }
            }

            // Release the Financial report lock
            if (DocumentSettings != null && DocumentSettings.FiscalReport)
                ReleaseFiscalReportLock();
        }

        private void ReleaseFiscalReportLock()
        {
            using (OSCClient client = new OSCClient(_wordApp.GetEnvironmentSettings(DocumentSettings.EnvironmentId)))
            {
                try
                {
                    // An unsaved document gives an empty FullName, which is sent as an empty name.
                    client.UpdateFiscalReport(string.Empty, Path.GetFileNameWithoutExtension(FullName), DocumentSettings.DocumentToken, true, false);
                    _nativeDocument.Saved = true;
                }
                catch (Exception ex)
                {
                    // A failed release is only logged; the fiscal report is still closed.
                    WriteLog.WriteErrorLog("Error Releasing Fiscal Report Lock", ex);
                }
            }
            FiscalReport.Close(_wordApp, this);
        }
    }
}
