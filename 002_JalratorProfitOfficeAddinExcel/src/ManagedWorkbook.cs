/*
 * Wraps one Excel workbook for the add-in and holds its COM reference until Dispose. Create reads
 * settings stored in the workbook's custom document properties, removes them and marks the
 * workbook saved, so a non-null DocumentSettings marks a workbook linked to Profit. Save writes
 * the workbook to disk, under a new temp path when it has no file or is read-only, and then
 * returns the path of a separate copy made with SaveCopyAs. OnClose asks whether to update a
 * linked, modified workbook and can cancel the close.
 */
namespace Jalrator.Profit.Office.Addin.Excel
{
    using System;
    using System.IO;
    using System.Runtime.InteropServices;

    using Jalrator.Profit.Office.Addin.Client;
    using Jalrator.Profit.Office.Client;

    using Excel = Microsoft.Office.Interop.Excel;

    internal partial class ManagedWorkbook : IManagedItem, IDisposable
    {
        /// <summary>
        /// Fallback extension for workbooks whose Name has none, such as a new unsaved workbook.
        /// </summary>
        const string XlsxExtention = ".xlsx";

        Excel.Workbook _nativeWorkbook;
        readonly ManagedExcelApp _excelApp;

        #region Constructors

        private ManagedWorkbook(ManagedExcelApp excelApp, Excel.Workbook nativeWorkbook)
        {
            _excelApp = excelApp;
            _nativeWorkbook = nativeWorkbook;
        }

        /// <summary>
        /// A finalizer call (false) does nothing, so the COM reference is released only through the
        /// public Dispose.
        /// </summary>
        protected void Dispose(bool disposing)
        {
            if (disposing)
            {
                MarshalHelper.Release(_nativeWorkbook);
                _nativeWorkbook = null;
            }
        }


        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        ~ManagedWorkbook()
        {
            this.Dispose(false);
        }

        #endregion

        public static ManagedWorkbook Create(ManagedExcelApp excelApp, Excel.Workbook nativeWorkbook)
        {
            var managedWorkbook = new ManagedWorkbook(excelApp, nativeWorkbook);
            // CustomDocumentProperties is late-bound, so it is read as dynamic and cast to the
            // Office DocumentProperties interface.
            dynamic documentPropertiesObj = nativeWorkbook.CustomDocumentProperties;

            var documentProperties = (Microsoft.Office.Core.DocumentProperties)documentPropertiesObj;
            if (documentProperties != null)
            {
                // Null means the workbook carries no settings and is left unchanged.
                var documentSettings = DocumentSettings.Load(documentProperties);
                if (documentSettings != null)
                {
                    // Clearing the properties modifies the workbook. Setting Saved to true
                    // afterwards keeps that change from counting as an edit, so OnClose does not
                    // prompt for it.
                    DocumentSettings.ClearProperties(documentProperties);

                    managedWorkbook.DocumentSettings = documentSettings;
                    managedWorkbook.Saved = true;
                }

                MarshalHelper.Release(documentProperties);
            }

            return managedWorkbook;
        }

        public string Save()
        {
            // Empty when reading FullName failed; File.Exists is then false, so the save-as branch
            // runs.
            string fullName = this.FullName;

            // If file doesn't exist, or is readonly, do 'save as'
            if (!File.Exists(fullName) || _nativeWorkbook.ReadOnly)
            {
                // Get the extension from the native workbook
                var extension = Path.GetExtension(_nativeWorkbook.Name);
                // If the extionsion is empty assume the default save format is .xlsx
                // e.g. for new excel workbooks this is the case
                if (string.IsNullOrEmpty(extension))
                    extension = XlsxExtention;

                // A workbook whose Name has no extension gets its temp path with .xlsx, then
                // passed through NextAvailableFilename.
                string tempPath = FileUtil.NextAvailableFilename(Path.ChangeExtension(FileUtil.GetTempFilePath(_nativeWorkbook.Name), extension));

                if (File.Exists(tempPath))
                    File.Delete(tempPath);

                // Suppress modified dialog when the workbook becomes modified after the save as
                _nativeWorkbook.SaveAs(tempPath, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing,
                  Excel.XlSaveAsAccessMode.xlNoChange, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing);

                // Later steps use the file just written instead of the old FullName.
                fullName = tempPath;
            }
            else
            {
                _nativeWorkbook.Save();
            }

            try
            {
                string workbookExtension = Path.GetExtension(fullName);
                // The copy keeps the saved file's name: a saved Report.xlsx gives
                // GetTempFilePath("Report.xlsx"), and an existing file there is deleted first.
                string copyPath = FileUtil.GetTempFilePath(Path.GetFileName(Path.ChangeExtension(Path.GetFileName(fullName), workbookExtension)));

                if (File.Exists(copyPath))
                    File.Delete(copyPath);

                // Writes a snapshot without changing the workbook's own path, so Excel goes on
                // editing the file saved above.
                _nativeWorkbook.SaveCopyAs(copyPath);

                return copyPath;
            }
            catch (Exception ex)
            {
                // Only failures in the copy step are wrapped with SR.FileSaveFailed; errors from
                // the first save propagate unchanged.
                throw new ApplicationException(SR.FileSaveFailed, ex);
            }
        }

        public string FullName
        {
            get
            {
                string fullName = string.Empty;
                try
                {
                    // Callers get string.Empty instead, which ValidateClosedWorkbooks treats as
                    // closed.
                    fullName = _nativeWorkbook.FullName;
                }
                catch (Exception)
                {
                    // In some cases an error can occur while accessing FullName.
                    // Here we assume the workbook file name is empty.
                }

                return fullName;
            }
        }

        public bool Saved
        {
            get => _nativeWorkbook.Saved;
            set => _nativeWorkbook.Saved = value;
        }

        public void OnClose(ref bool cancel)
        {
            // Only linked workbooks with unsaved changes prompt; any other workbook closes without
            // a prompt here.
            if (DocumentSettings != null && !Saved)
            {
                // Yes runs the update command with false, No lets the close go on, and Cancel
                // (null) sets cancel so Excel keeps the workbook open.
                bool? result = MessageBoxHelper.ConfirmYesNoCancel(SR.SaveInProfit, true);

                if (result == true)
                {
                    AppCommands.UpdateInProfitCommand.Execute(false);
                }
                else if (result == null)
                {
                    cancel = true;
                }
            }
        }
    }
}
