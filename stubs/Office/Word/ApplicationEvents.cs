// Stand-in for the Office host API: Word's application events, windows and macros
// (Microsoft.Office.Interop.Word). Word raises NewDocument and DocumentOpen when a document is made
// or opened, WindowDeactivate and WindowActivate when the focus moves from one document window to
// another, DocumentBeforeSave and DocumentBeforeClose before a save or close (a handler may cancel
// it), and runs macros of the templates loaded as add-ins.
using System;
using System.Linq;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Word
{
    public delegate void ApplicationEvents4_DocumentBeforeCloseEventHandler(Document Doc, ref bool Cancel);

    public delegate void ApplicationEvents4_DocumentBeforeSaveEventHandler(Document Doc, ref bool SaveAsUI, ref bool Cancel);

    public delegate void ApplicationEvents4_DocumentOpenEventHandler(Document Doc);

    public delegate void ApplicationEvents4_NewDocumentEventHandler(Document Doc);

    public delegate void ApplicationEvents4_WindowActivateEventHandler(Document Doc, Window Wn);

    public delegate void ApplicationEvents4_WindowDeactivateEventHandler(Document Doc, Window Wn);

    public partial class Application
    {
        private int _newDocumentCount;

        public event ApplicationEvents4_DocumentBeforeCloseEventHandler DocumentBeforeClose;

        public event ApplicationEvents4_DocumentBeforeSaveEventHandler DocumentBeforeSave;

        public event ApplicationEvents4_DocumentOpenEventHandler DocumentOpen;

        public event ApplicationEvents4_NewDocumentEventHandler NewDocument;

        public event ApplicationEvents4_WindowActivateEventHandler WindowActivate;

        public event ApplicationEvents4_WindowDeactivateEventHandler WindowDeactivate;

        /// <summary>
        /// True while Word saves a document by itself (AutoSave); WordBasic's IsAutosaveEvent reads it.
        /// </summary>
        internal bool Autosaving { get; set; }

        /// <summary>
        /// Runs a macro. Macros live in the templates loaded as add-ins; without one loaded there is
        /// no macro to run.
        /// </summary>
        public object Run(string MacroName)
        {
            AddIn addIn = AddIns.Cast<AddIn>().FirstOrDefault(a => a.Installed);
            if (addIn == null)
            {
                throw new COMException("Unable to run the specified macro: " + MacroName);
            }

            Console.WriteLine("[Word] ran macro " + MacroName + " of " + addIn.Name);
            return null;
        }

        internal string NextDocumentName()
        {
            return "Document" + (++_newDocumentCount);
        }

        internal void RaiseNewDocument(Document document)
        {
            NewDocument?.Invoke(document);
        }

        internal void RaiseDocumentOpen(Document document)
        {
            DocumentOpen?.Invoke(document);
        }

        internal bool RaiseDocumentBeforeClose(Document document)
        {
            bool cancel = false;
            DocumentBeforeClose?.Invoke(document, ref cancel);
            return cancel;
        }

        internal bool RaiseDocumentBeforeSave(Document document, bool saveAsUI)
        {
            bool cancel = false;
            DocumentBeforeSave?.Invoke(document, ref saveAsUI, ref cancel);
            return cancel;
        }

        /// <summary>
        /// Moves the focus to the document's window: the active window is deactivated first.
        /// </summary>
        internal void Activate(Document document)
        {
            if (ActiveDocument == document)
            {
                return;
            }

            Document previous = ActiveDocument;
            ActiveDocument = null;
            if (previous != null)
            {
                WindowDeactivate?.Invoke(previous, previous.ActiveWindow);
            }

            ActiveDocument = document;
            if (document != null)
            {
                Console.WriteLine("[Word] activated " + document.Name);
                WindowActivate?.Invoke(document, document.ActiveWindow);
            }
        }

        /// <summary>
        /// After a close the window of the closed document goes and the last open visible document
        /// takes the focus.
        /// </summary>
        internal void Closed(Document document)
        {
            if (ActiveDocument == document)
            {
                ActiveDocument = null;
                WindowDeactivate?.Invoke(document, document.ActiveWindow);
                Activate(Documents.ToArray().LastOrDefault(d => d.Visible));
            }
        }
    }

    public partial class WordBasic
    {
        /// <summary>
        /// 1 while the save under way is one Word makes by itself, else 0.
        /// </summary>
        public int IsAutosaveEvent
        {
            get { return _application.Autosaving ? 1 : 0; }
        }
    }

    /// <summary>
    /// The window a document is shown in.
    /// </summary>
    public class Window
    {
        internal Window(Document document)
        {
            Document = document;
        }

        public string Caption
        {
            get { return Document.Name; }
        }

        public Document Document { get; private set; }
    }
}
