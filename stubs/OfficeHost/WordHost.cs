// Stand-in for the Office host: Word, the stand-in Word application (stubs/Office) with the commands
// a user types to work with its documents.
using System;
using System.Linq;
using Word = Microsoft.Office.Interop.Word;

namespace OfficeHost
{
    public class WordHost : HostForm
    {
        private readonly Word.Application _application = new Word.Application();

        protected override object Application
        {
            get { return _application; }
        }

        protected override string CommandHelp
        {
            get
            {
                return string.Join(Environment.NewLine, new[]
                {
                    "  new [TEMPLATE]          a new document (a copy of TEMPLATE)",
                    "  open PATH [readonly]    open a document file",
                    "  activate NAME           activate an open document",
                    "  type TEXT               add a line of text to the active document",
                    "  var NAME VALUE          set a document variable of the active document",
                    "  save [PATH]             save the active document as the user does (to PATH: Save As)",
                    "  autosave                Word saves the active document by itself (AutoSave)",
                    "  close [NAME]            close the active or the named document",
                    "  addin PATH              load a template (.dotm) as an add-in",
                    "  addins                  list the templates loaded as add-ins",
                    "  documents               list the open documents",
                    "  text [NAME]             show the text of the active or named document ({ } are field marks)",
                    "  select START [END]      select characters START to END of the active document (end: its end)",
                    "  fields [NAME]           list the fields of the active or named document with their codes",
                    "  props [NAME]            list the custom document properties of the active or named document",
                });
            }
        }

        protected override bool Execute(string verb, string[] args)
        {
            switch (verb)
            {
                case "new":
                    _application.Documents.Add(args.Length > 0 ? args[0] : null);
                    return true;
                case "open":
                    _application.Documents.Open(args[0], ReadOnly: args.Skip(1).Contains("readonly", StringComparer.OrdinalIgnoreCase));
                    return true;
                case "activate":
                    _application.Documents[args[0]].Activate();
                    return true;
                case "type":
                    Word.Document typed = Document(null);
                    typed.Text += (typed.Text.Length > 0 ? Environment.NewLine : string.Empty) + string.Join(" ", args);
                    typed.Saved = false;
                    return true;
                case "var":
                    Word.Document target = Document(null);
                    if (target.Variables.Cast<Word.Variable>().Any(v => string.Equals(v.Name, args[0], StringComparison.OrdinalIgnoreCase)))
                    {
                        target.Variables[args[0]].Value = args[1];
                    }
                    else
                    {
                        target.Variables.Add(args[0], args[1]);
                    }

                    return true;
                case "save":
                    Document(null).UserSave(args.Length > 0 ? args[0] : null);
                    return true;
                case "autosave":
                    Document(null).AutoSave();
                    return true;
                case "close":
                    Document(args).Close();
                    return true;
                case "addin":
                    _application.AddIns.Add(args[0], true);
                    return true;
                case "addins":
                    foreach (Word.AddIn addIn in _application.AddIns)
                    {
                        Console.WriteLine("[Word] add-in " + addIn.Name + (addIn.Installed ? " (loaded)" : " (unloaded)"));
                    }

                    return true;
                case "documents":
                    foreach (Word.Document document in _application.Documents)
                    {
                        Console.WriteLine("[Word] " + (document == _application.ActiveDocument ? "* " : "  ") + document.Name
                            + (document.FullName != document.Name ? " " + document.FullName : string.Empty)
                            + (document.Saved ? string.Empty : " (unsaved)")
                            + (document.ReadOnly ? " (read-only)" : string.Empty));
                    }

                    return true;
                case "text":
                    Word.Document shown = Document(args);
                    Console.WriteLine("[Word] " + shown.Name + ":");
                    foreach (string line in Shown(shown.Text).Split(new[] { "\r\n", "\r", "\n" }, StringSplitOptions.None))
                    {
                        Console.WriteLine("[Word]   " + line);
                    }

                    return true;
                case "select":
                    Word.Selection selection = _application.Selection;
                    int length = Document(null).Text.Length;
                    selection.Start = args[0] == "end" ? length : int.Parse(args[0]);
                    selection.End = args.Length > 1 ? (args[1] == "end" ? length : int.Parse(args[1])) : selection.Start;
                    Console.WriteLine("[Word] selected " + selection.Start + " to " + selection.End);
                    return true;
                case "fields":
                    Word.Document withFields = Document(args);
                    Console.WriteLine("[Word] " + withFields.Name + ": " + withFields.Fields.Count + " fields");
                    foreach (Word.Field field in withFields.Fields)
                    {
                        Word.Range code = field.Code;
                        // In Word, a field's code range starts just after the field's start mark,
                        // so Start - 1 is the position of that mark.
                        Console.WriteLine("[Word]   at " + (code.Start - 1) + ": " + Shown(code.Text) + (field.Data.Length > 0 ? " (data: " + field.Data.Length + " characters)" : string.Empty));
                    }

                    return true;
                case "props":
                    Word.Document owner = Document(args);
                    ShowProperties("Word", owner.Name, owner.CustomDocumentProperties);
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Closes every document as a close from the user would; a close that an event handler
        /// cancels stops the quit.
        /// </summary>
        protected override bool QuitApplication()
        {
            foreach (Word.Document document in _application.Documents.Cast<Word.Document>().ToArray())
            {
                document.Close();
                if (_application.Documents.Cast<Word.Document>().Contains(document))
                {
                    Console.WriteLine("[Word] quit cancelled");
                    return false;
                }
            }

            Console.WriteLine("[Word] quit");
            return true;
        }

        /// <summary>
        /// Text with Word's field marks shown as braces.
        /// </summary>
        private static string Shown(string text)
        {
            // Word marks a field with char 19 at its start, 20 between code and result, and 21 at
            // its end. Only the start and end marks become braces; the separator is left as it is.
            return text.Replace((char)19, '{').Replace((char)21, '}');
        }

        private Word.Document Document(string[] args)
        {
            if (args != null && args.Length > 0)
            {
                return _application.Documents[args[0]];
            }

            return _application.ActiveDocument ?? throw new InvalidOperationException("no document is open");
        }
    }
}
