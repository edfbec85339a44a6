/*
 * Tracks open Word documents as ManagedDocument wrappers, matched by each document's FullName.
 * Word application events are routed here. Open, new and window-activate events wrap any untracked
 * document and announce it through OnManagedItemOpened. Close is forwarded to the wrapper, and a
 * plain save of a document with settings starts the update command in the background. The wrapper
 * list is the state these handlers share with ActiveManagedItem. ConnectEvents(true) runs in the
 * constructor, and ConnectEvents(false) runs first in Dispose.
 */
using Jalrator.Profit.Office.Addin.Client;
using Microsoft.Office.Interop.Word;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using Application = Microsoft.Office.Interop.Word.Application;
using Document = Microsoft.Office.Interop.Word.Document;
using Window = Microsoft.Office.Interop.Word.Window;

namespace Jalrator.Profit.Office.Addin.Word
{
    internal partial class ManagedWordApp : BaseManagedApplication
    {
        private Application _nativeApplication;
        private Documents _nativeDocuments;
        /// <summary>
        /// Wrappers for tracked documents; lookups compare FullName and take the first match.
        /// </summary>
        private readonly List<ManagedDocument> _managedDocuments;

        internal ManagedWordApp(Microsoft.Office.Interop.Word.Application nativeApplication)
        {
            _nativeApplication = nativeApplication;
            // The Documents collection is cached so Dispose can release it together with the
            // application.
            _nativeDocuments = nativeApplication.Documents;

            _managedDocuments = new List<ManagedDocument>();

            ConnectEvents(true);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // This runs before the releases below, undoing the constructor's
                // ConnectEvents(true) while the native references are still held.
                ConnectEvents(false);

                MarshalHelper.Release(_nativeApplication);
                MarshalHelper.Release(_nativeDocuments);

                foreach (var managedDocument in _managedDocuments)
                {
                    managedDocument.Dispose();
                }

                _nativeApplication = null;
                _nativeDocuments = null;
            }
        }

        public void Initialize()
        {
            ValidateInitialDocument();
        }

        public override IManagedItem ActiveManagedItem
        {
            get
            {
                // With nothing tracked, this returns null early without reading ActiveDocument.
                if (!_managedDocuments.Any())
                {
                    return null;
                }

                var nativeActiveDocument = _nativeApplication.ActiveDocument;

                // TryGetManagedDocument releases nativeActiveDocument. The result is also null
                // when the active document was never wrapped, such as Normal.dotm or a document
                // opened while OpeningFiscalReport was true.
                if (TryGetManagedDocument(nativeActiveDocument, out var activeDocument))
                {
                    return activeDocument;
                }

                return null;
            }
        }

        public Application NativeApplication => _nativeApplication;

        public Documents NativeDocuments => _nativeDocuments;

        public bool OpeningFiscalReport { get; set; }

        private void NativeApplication_DocumentBeforeClose(Document nativeDocument, ref bool cancel)
        {
            if (TryGetManagedDocument(nativeDocument, out var managedDocument))
            {
                managedDocument.OnClose(ref cancel);
            }
        }

        private void NativeApplication_DocumentBeforeSave(Document nativeDocument, ref bool saveasui, ref bool cancel)
        {
            if (TryGetManagedDocument(nativeDocument, out var managedDocument))
            {
                var documentSettings = managedDocument.DocumentSettings;

                // A saveasui of false means a plain save rather than the Save As dialog. The
                // command runs on the thread pool and is not awaited, so the save itself is never
                // cancelled here.
                if (documentSettings != null && !IsAutoSave() && saveasui == false)
                {
                    Task.Run(() => AppCommands.UpdateInProfitCommand.Execute(true));
                }
            }
        }

        private void NativeApplication_DocumentOpen(Document nativeDocument)
        {
            // A document already wrapped, for example by an earlier WindowActivate, is skipped so
            // it never gets a second wrapper.
            if (_managedDocuments.Any(x => x.FullName == nativeDocument.FullName))
            {
                return;
            }

            OnOpenDocument(nativeDocument);
        }

        private void NativeApplication_NewDocument(Document nativeDocument)
        {
            OnOpenDocument(nativeDocument);
        }

        private void NativeApplication_WindowActivate(Document nativeDocument, Window window)
        {
            // A tracked document is announced again on every activation, while an untracked one is
            // wrapped as if newly opened.
            if (_managedDocuments.Any(x => x.FullName == nativeDocument.FullName))
            {
                if (TryGetManagedDocument(nativeDocument, out var managedDocument))
                {
                    OnManagedItemOpened(managedDocument, EventArgs.Empty);
                }
            }
            else
            {
                OnOpenDocument(nativeDocument);
            }

            MarshalHelper.Release(window);
        }

        private void NativeApplication_WindowDeactivate(Document nativeDocument, Window window)
        {
            ValidateClosedDocuments();
            MarshalHelper.Release(nativeDocument);
            MarshalHelper.Release(window);
        }

        private void OnOpenDocument(Document nativeDocument)
        {
            // While OpeningFiscalReport is true, documents are neither wrapped nor announced.
            if (OpeningFiscalReport)
            {
                return;
            }

            // This is an exact, case-sensitive match on the name of Word's global template.
            if (nativeDocument.Name.Equals("Normal.dotm"))
            {
                return;
            }

            var managedDocument = ManagedDocument.Create(this, nativeDocument);

            AddManagedDocument(managedDocument);

            OnManagedItemOpened(managedDocument, EventArgs.Empty);
        }

        private void AddManagedDocument(ManagedDocument document)
        {
            _managedDocuments.Add(document);
        }

        private bool IsAutoSave()
        {
            dynamic wordBasic = _nativeApplication.WordBasic;

            // WordBasic is late-bound, so its IsAutosaveEvent property is read through reflection.
            var isAutoSave = wordBasic.GetType().InvokeMember("IsAutosaveEvent", System.Reflection.BindingFlags.GetProperty, null, wordBasic, null);
            MarshalHelper.Release(wordBasic);

            // The value is parsed from its text: 1 means autosave, and any other number means
            // false.
            return int.Parse(isAutoSave.ToString()) == 1;
        }

        private bool TryGetManagedDocument(Document nativeDocument, out ManagedDocument managedDocument)
        {
            managedDocument = _managedDocuments.FirstOrDefault(i => i.FullName == nativeDocument.FullName);

            // This releases the caller's native document, so callers must not use nativeDocument
            // after this call.
            MarshalHelper.Release(nativeDocument);

            return managedDocument != null;
        }
    }
}
