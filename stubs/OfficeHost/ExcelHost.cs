// Stand-in for the Office host: Excel, the stand-in Excel application (stubs/Office) with the
// commands a user types to work with its workbooks.
using System;
using System.Globalization;
using System.Linq;
using System.Text;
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
                    "  sheets                  list the sheets of the active workbook",
                    "  sheet NAME              activate a sheet of the active workbook",
                    "  cells [SHEET] [RANGE]   show the cells (formulas as typed) of the active or named sheet",
                    "  set CELL VALUE          type a value (or =formula) into a cell of the active sheet",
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
                    ShowProperties("Excel", target.Name, target.CustomDocumentProperties);
                    return true;
                case "sheets":
                    Excel.Workbook active = Workbook(null);
                    foreach (object sheet in active.Sheets)
                    {
                        var worksheet = sheet as Excel.Worksheet;
                        Console.WriteLine("[Excel] " + (sheet == active.ActiveSheet ? "* " : "  ") + (worksheet != null ? worksheet.Name : ((Excel.Chart)sheet).Name)
                            + (worksheet != null && worksheet.Visible != Excel.XlSheetVisibility.xlSheetVisible ? " (" + worksheet.Visible + ")" : string.Empty));
                    }

                    return true;
                case "sheet":
                    object named = Workbook(null).Sheets[args[0]];
                    if (named is Excel.Worksheet namedSheet)
                    {
                        namedSheet.Activate();
                    }
                    else
                    {
                        ((Excel.Chart)named).Activate();
                    }

                    return true;
                case "cells":
                    ShowCells(args);
                    return true;
                case "set":
                    // Only plain numbers are converted, and always by the invariant culture. Excel
                    // itself reads what the user types by the regional settings and also turns
                    // typed dates, times and percentages into values, so "1,5" or "50%" stays text
                    // here where Excel may give a value.
                    string typed = string.Join(" ", args.Skip(1));
                    // As Excel takes what is typed: a number becomes a number.
                    ((Excel.Worksheet)Workbook(null).ActiveSheet).Range[args[0]].Value = typed.Length == 0 ? null
                        : double.TryParse(typed, NumberStyles.Float, CultureInfo.InvariantCulture, out double number) ? number : (object)typed;
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Prints the cells row by row, tab separated: a sheet's used range or the range given.
        /// </summary>
        private void ShowCells(string[] args)
        {
            Excel.Workbook workbook = Workbook(null);
            Excel.Worksheet sheet = args.Length > 0 && !(args.Length == 1 && IsAddress(args[0]))
                ? (Excel.Worksheet)workbook.Sheets[args[0]]
                : (Excel.Worksheet)workbook.ActiveSheet;
            string address = args.Length > 0 && IsAddress(args[args.Length - 1]) ? args[args.Length - 1] : null;
            Excel.Range range = address != null ? sheet.Range[address] : sheet.UsedRange;
            Console.WriteLine("[Excel] " + sheet.Name + "!" + range.get_Address(false, false));
            object formulas = range.Formula;
            if (!(formulas is object[,] cells))
            {
                cells = new object[,] { { formulas } };
            }

            for (int row = cells.GetLowerBound(0); row <= cells.GetUpperBound(0); row++)
            {
                var line = new StringBuilder();
                for (int column = cells.GetLowerBound(1); column <= cells.GetUpperBound(1); column++)
                {
                    line.Append(column == cells.GetLowerBound(1) ? string.Empty : "\t").Append(cells[row, column]);
                }

                Console.WriteLine("[Excel]   " + line.ToString().TrimEnd('\t'));
            }
        }

        private static bool IsAddress(string text)
        {
            return System.Text.RegularExpressions.Regex.IsMatch(text, @"^\$?[A-Za-z]{1,3}\$?[0-9]+(:\$?[A-Za-z]{1,3}\$?[0-9]+)?$");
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
