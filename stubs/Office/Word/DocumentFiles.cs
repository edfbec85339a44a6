// Stand-in for the Office host API: the parts of Word's Documents and Document
// (Microsoft.Office.Interop.Word) that make new documents, save them under another name or format
// and keep their custom document properties: those live in /docProps/custom.xml of the document's
// OPC package, as Office keeps them, so that they survive a save and an open.
using System;
using System.IO;
using System.IO.Packaging;
using System.Linq;
using Microsoft.Office.Core;

namespace Microsoft.Office.Interop.Word
{
    public enum WdSaveFormat
    {
        wdFormatDocument = 0,
        wdFormatText = 2,
        wdFormatRTF = 6,
        wdFormatXMLDocument = 12,
        wdFormatXMLDocumentMacroEnabled = 13,
        wdFormatXMLTemplate = 14,
        wdFormatXMLTemplateMacroEnabled = 15,
        wdFormatDocumentDefault = 16,
        wdFormatPDF = 17,
    }

    public partial class Documents
    {
        /// <summary>
        /// The open document at a 1-based index, or by name.
        /// </summary>
        public Document this[object Index]
        {
            get
            {
                if (Index is string name)
                {
                    Document document = _items.FirstOrDefault(d => string.Equals(d.Name, name, StringComparison.OrdinalIgnoreCase)
                        || string.Equals(d.FullName, name, StringComparison.OrdinalIgnoreCase));
                    if (document == null)
                    {
                        throw new ArgumentException("The requested member of the collection does not exist: " + name);
                    }

                    return document;
                }

                int index = Convert.ToInt32(Index);
                if (index < 1 || index > _items.Count)
                {
                    throw new ArgumentException("The requested member of the collection does not exist: " + index);
                }

                return _items[index - 1];
            }
        }

        /// <summary>
        /// A new document (Document1, Document2 ...), empty or a copy of the content and properties of
        /// the Template file. A visible one raises NewDocument and becomes the active document; one
        /// made invisible (Visible false) is Word's own work for the caller and raises no events.
        /// </summary>
        public Document Add(object Template = null, object NewTemplate = null, object DocumentType = null, object Visible = null)
        {
            var document = new Document(_application, _application.NextDocumentName(), IsSet(Template) ? Path.GetFullPath((string)Template) : null);
            document.Visible = !IsSet(Visible) || Convert.ToBoolean(Visible);
            _items.Add(document);
            Console.WriteLine("[Word] new document " + document.Name + (IsSet(Template) ? " from " + Template : string.Empty) + (document.Visible ? string.Empty : " (hidden)"));
            if (document.Visible)
            {
                _application.RaiseNewDocument(document);
                _application.Activate(document);
            }

            return document;
        }
    }

    public partial class Document
    {
        private readonly DocumentPropertyCollection _customDocumentProperties = new DocumentPropertyCollection();
        private int? _saveFormat;

        /// <summary>
        /// A new document without a file, its content and properties read from the template file
        /// when there is one.
        /// </summary>
        internal Document(Application application, string name, string template)
        {
            _application = application;
            Variables = new Variables(this);
            ActiveWindow = new Window(this);
            FullName = template ?? name;
            if (template != null)
            {
                Load();
            }
            else
            {
                Text = string.Empty;
            }

            FullName = name;
            _saveFormat = (int)WdSaveFormat.wdFormatXMLDocument;
            Saved = true;
        }

        public Window ActiveWindow { get; private set; }

        /// <summary>
        /// A DocumentProperties collection, typed as object as in the interop.
        /// </summary>
        public object CustomDocumentProperties
        {
            get { return _customDocumentProperties; }
        }

        public bool ReadOnly
        {
            get { return _readOnly; }
        }

        /// <summary>
        /// The WdSaveFormat of the document's file.
        /// </summary>
        public int SaveFormat
        {
            get { return _saveFormat ?? FormatOf(FullName); }
        }

        internal bool Visible { get; set; }

        public void Close(ref object SaveChanges)
        {
            Close(SaveChanges);
        }

        /// <summary>
        /// Saves to another file. In PDF format only a PDF of the text is written and the document
        /// stays as it is; in another format the document then is that file.
        /// </summary>
        public void SaveAs(object FileName, object FileFormat = null)
        {
            if (_application.RaiseDocumentBeforeSave(this, false))
            {
                Console.WriteLine("[Word] save of " + Name + " cancelled");
                return;
            }

            string path = Path.GetFullPath((string)FileName);
            int format = Documents.IsSet(FileFormat) ? Convert.ToInt32(FileFormat) : FormatOf(path);
            if (format == (int)WdSaveFormat.wdFormatPDF)
            {
                File.WriteAllBytes(path, SimplePdf.Write(Text ?? string.Empty));
                Console.WriteLine("[Word] saved " + Name + " as PDF " + path);
                return;
            }

            WriteTo(path, format == (int)WdSaveFormat.wdFormatDocumentDefault ? (int)WdSaveFormat.wdFormatXMLDocument : format);
        }

        /// <summary>
        /// Not in Word's object model: what Word does when the user saves the document from its UI.
        /// DocumentBeforeSave tells whether the Save As dialog is shown (a document without a file,
        /// a read-only one, or a new path given); the save then goes to that path.
        /// </summary>
        public void UserSave(string fileName = null)
        {
            bool saveAsUI = fileName != null || !File.Exists(FullName) || _readOnly;
            if (_application.RaiseDocumentBeforeSave(this, saveAsUI))
            {
                Console.WriteLine("[Word] save of " + Name + " cancelled");
                return;
            }

            string path = Path.GetFullPath(fileName ?? (saveAsUI ? Name + ".docx" : FullName));
            WriteTo(path, FormatOf(path));
        }

        /// <summary>
        /// Not in Word's object model: Word saving the document by itself (AutoSave); WordBasic's
        /// IsAutosaveEvent is 1 meanwhile.
        /// </summary>
        public void AutoSave()
        {
            _application.Autosaving = true;
            try
            {
                Save();
            }
            finally
            {
                _application.Autosaving = false;
            }
        }

        private void WriteTo(string path, int format)
        {
            if (File.Exists(path))
            {
                File.Delete(path);
            }

            string previous = FullName;
            bool readOnly = _readOnly;
            FullName = path;
            _readOnly = false;
            try
            {
                WritePackage();
            }
            catch
            {
                FullName = previous;
                _readOnly = readOnly;
                throw;
            }

            _saveFormat = format;
            Saved = true;
            Console.WriteLine("[Word] saved " + Name + " as " + path);
        }

        private static int FormatOf(string path)
        {
            switch (Path.GetExtension(path).ToLowerInvariant())
            {
                case ".doc":
                    return (int)WdSaveFormat.wdFormatDocument;
                case ".txt":
                    return (int)WdSaveFormat.wdFormatText;
                case ".rtf":
                    return (int)WdSaveFormat.wdFormatRTF;
                case ".docm":
                    return (int)WdSaveFormat.wdFormatXMLDocumentMacroEnabled;
                case ".dotx":
                    return (int)WdSaveFormat.wdFormatXMLTemplate;
                case ".dotm":
                    return (int)WdSaveFormat.wdFormatXMLTemplateMacroEnabled;
                case ".pdf":
                    return (int)WdSaveFormat.wdFormatPDF;
                default:
                    return (int)WdSaveFormat.wdFormatXMLDocument;
            }
        }
    }
}
