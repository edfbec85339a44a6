/*
 * Hooks the Word application events and keeps the ManagedDocument list in step with Word's open
 * documents. ValidateClosedDocuments builds a set of the full names of open documents and removes
 * each managed entry whose name is missing or not in that set. ValidateInitialDocument passes the
 * single document open at startup to OnOpenDocument.
 */
namespace Jalrator.Profit.Office.Addin.Word
{
    using System;
    using System.Collections.Generic;

    using Documents = Microsoft.Office.Interop.Word.Documents;

    internal partial class ManagedWordApp
    {
        /// <summary>
        /// Both branches name the same six handlers, so a disconnect undoes exactly what a connect
        /// did.
        /// </summary>
        void ConnectEvents(bool connect)
        {
            if (connect)
            {
                _nativeApplication.DocumentBeforeClose += NativeApplication_DocumentBeforeClose;
                _nativeApplication.DocumentBeforeSave += NativeApplication_DocumentBeforeSave;
                _nativeApplication.DocumentOpen += NativeApplication_DocumentOpen;
                _nativeApplication.NewDocument += NativeApplication_NewDocument;
                _nativeApplication.WindowActivate += NativeApplication_WindowActivate;
                _nativeApplication.WindowDeactivate += NativeApplication_WindowDeactivate;
            }
            else
            {
                _nativeApplication.DocumentBeforeClose -= NativeApplication_DocumentBeforeClose;
                _nativeApplication.DocumentBeforeSave -= NativeApplication_DocumentBeforeSave;
                _nativeApplication.DocumentOpen -= NativeApplication_DocumentOpen;
                _nativeApplication.NewDocument -= NativeApplication_NewDocument;
                _nativeApplication.WindowActivate -= NativeApplication_WindowActivate;
                _nativeApplication.WindowDeactivate -= NativeApplication_WindowDeactivate;
            }
        }

        /// <summary>
        /// Drops the ManagedDocuments whose document is no longer in the list of open documents.
        /// </summary>
        void ValidateClosedDocuments()
        {
            // Names are compared without regard to case, so "C:\A.docx" and "c:\a.docx" match the
            // same document.
            var documentNames = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            // With a Count of 3, the loop reads items 1, 2 and 3.
            var documentsCount = _nativeDocuments.Count;
            // The COM Documents collection is 1-based, hence n + 1.
            for (int n = 0; n < documentsCount; n++)
            {
                documentNames.Add(_nativeDocuments[n + 1].FullName);
            }

            // Walking backward means that RemoveAt shifts only entries already checked; removing
            // index 2 of 4 leaves indexes 0 and 1 where they were.
            for (int index = _managedDocuments.Count - 1; index >= 0; index--)
            {
                string documentName = _managedDocuments[index].FullName;
                // An entry with no name is removed as well, since it cannot be matched to an open
                // document.
                if (string.IsNullOrEmpty(documentName) || !documentNames.Contains(documentName))
                {
                    _managedDocuments.RemoveAt(index);
                }
            }
        }

        void ValidateInitialDocument()
        {
            Documents documents = _nativeApplication.Documents;
            // A document is tracked at startup only when exactly one is open. With none or
            // several, documents are picked up on WindowActivate.
            if (documents.Count == 1)
            {
                this.OnOpenDocument(documents[1]);
            }

            // The collection is released whether or not a document was passed on.
            MarshalHelper.Release(documents);
        }
    }
}
