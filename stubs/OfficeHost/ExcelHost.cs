// Stand-in for the Office host: Excel, the stand-in Excel application (stubs/Office) with the
// commands a user types to work with its workbooks.
using System;
using System.Linq;
using Microsoft.Office.Core;
using Excel = Microsoft.Office.Interop.Excel;

namespace OfficeHost
{
    public class ExcelHost : HostForm
    {
        private readonly Excel.Application _application = new Excel.Application();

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
                    "  new                     a new workbook",
                    "  open PATH [readonly]    open a workbook file",
                    "  embed [DOCUMENT]        edit a workbook embedded in another document (in place)",
                    "  activate NAME           activate an open workbook",
                    "  save [PATH]             save the active workbook as the user does (to PATH: Save As)",
                    "  close [NAME]            close the active or the named workbook",
                    "  workbooks               list the open workbooks",
                    "  props [NAME]            list the custom document properties of the active or named workbook",
                });
            }
        }

        protected override bool Execute(string verb, string[] args)
        {
            switch (verb)
            {
                case "new":
                    _application.Workbooks.Add();
                    return true;
                case "open":
                    _application.Workbooks.Open(args[0], ReadOnly: args.Skip(1).Contains("readonly", StringComparer.OrdinalIgnoreCase));
                    return true;
                case "embed":
                    _application.Workbooks.AddInplace(args.Length > 0 ? args[0] : "Document1");
                    return true;
                case "activate":
                    _application.Workbooks[args[0]].Activate();
                    return true;
                case "save":
                    Workbook(null).UserSave(args.Length > 0 ? args[0] : null);
                    return true;
                case "close":
                    Workbook(args).Close();
                    return true;
                case "workbooks":
                    foreach (Excel.Workbook workbook in _application.Workbooks)
                    {
                        Console.WriteLine("[Excel] " + (workbook == _application.ActiveWorkbook ? "* " : "  ") + workbook.Name
                            + (workbook.FullName != workbook.Name ? " " + workbook.FullName : string.Empty)
                            + (workbook.Saved ? string.Empty : " (unsaved)")
                            + (workbook.ReadOnly ? " (read-only)" : string.Empty)
                            + (workbook.IsInplace ? " (in place)" : string.Empty));
                    }

                    return true;
                case "props":
                    Excel.Workbook target = Workbook(args);
                    var properties = (DocumentPropertyCollection)target.CustomDocumentProperties;
                    Console.WriteLine("[Excel] " + target.Name + ": " + properties.Count + " custom properties");
                    foreach (DocumentPropertyItem property in properties)
                    {
                        Console.WriteLine("[Excel]   " + property.Name + " = " + property.Value);
                    }

                    return true;
                default:
                    return false;
            }
        }

        protected override bool QuitApplication()
        {
            _application.Quit();
            return _application.Workbooks.Count == 0;
        }

        private Excel.Workbook Workbook(string[] args)
        {
            if (args != null && args.Length > 0)
            {
                return _application.Workbooks[args[0]];
            }

            return _application.ActiveWorkbook ?? throw new InvalidOperationException("no workbook is open");
        }
    }
}
