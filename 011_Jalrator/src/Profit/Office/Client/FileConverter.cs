/*
 * Turns a Word document into a PDF by driving the Word application through COM. The Word instance
 * is started on the first conversion, reused by later ones, and shut down only when the converter
 * is disposed, so one converter can handle many files. Each conversion opens the source, exports
 * the whole document to PDF, and closes it again.
 */
using Microsoft.Office.Interop.Word;
using System;
using Application = Microsoft.Office.Interop.Word.Application;

namespace Jalrator.Profit.Office.Client
{
    public class FileConverter : IDisposable
    {
        //https://social.msdn.microsoft.com/Forums/vstudio/en-US/3f4847b9-3d63-4f32-8e64-e4cb9b1b71f7/publish-to-pdf-from-net-word-addin?forum=worddev

        #region Fields
        private Application _wordApplication;


        #endregion

        #region Methods

        /// <summary>
        /// Disposes the specified object.
        /// </summary>
        /// <param name="disposing">Indicates if the dispose method was called directly or from the destructor.</param>
        protected virtual void Dispose(bool disposing)
        {
            // Word is quit only on an explicit Dispose and only if a conversion actually started
            // it, so a converter that was never used launches nothing and quits nothing.
            if (disposing && _wordApplication != null)
            {
                _wordApplication.Quit();
                MarshalHelper.Release(_wordApplication);
                GC.Collect();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        public void ConvertWordToPdf(string sourceFile, string saveLocation)
        {
            Documents documents = WordApplication.Documents;

            // The first call starts Word through the WordApplication getter, so a converter that
            // is never used launches nothing.
            Document document = documents.Open(sourceFile);
            // With wdExportAllDocument the From and To page arguments (1, 1) are ignored, so every
            // page is exported.
            document.ExportAsFixedFormat(saveLocation,
                                       WdExportFormat.wdExportFormatPDF,
                                       false, // open
                                       WdExportOptimizeFor.wdExportOptimizeForPrint,
                                       WdExportRange.wdExportAllDocument,
                                       1,
                                       1,
                                       WdExportItem.wdExportDocumentContent,
                                       false, // includeDocProps
                                       true, // keepIRM
                                       WdExportCreateBookmarks.wdExportCreateNoBookmarks,
                                       true, // docStructureTags
                                       true, // BitmapMissingFonts
                                       false); // useISO19005_1

            // The document is closed without saving, so the source file on disk is left unchanged
            // by the conversion.
            document.Close(WdSaveOptions.wdDoNotSaveChanges);

            // Release COM objects
            MarshalHelper.Release(documents);
            MarshalHelper.Release(document);
        }

        /// <summary>
        /// Gets a managed instance of the Word application.
        /// </summary>
        private Application WordApplication
        {
            get
            {
                // Lazy creation keeps one Word process per converter, and the same process serves
                // every later call until Dispose quits it.
                if (_wordApplication == null)
                {
                    _wordApplication = new Application();
                }
                return _wordApplication;
            }
        }

        #endregion
    }
}
