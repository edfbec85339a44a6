// Stand-in for the Office host API: how the stand-in Excel reads and writes workbook files. A file
// is an OPC package (System.IO.Packaging): the sheets, cells and names go to a part of the
// stand-in's own (with the pivot caches and tables), the custom document properties to /docProps/custom.xml as Office writes them,
// and other parts of the package are kept.
using System;
using System.Globalization;
using System.IO;
using System.IO.Packaging;
using System.Linq;
using System.Xml.Linq;
using Microsoft.Office.Core;

namespace Microsoft.Office.Interop.Excel
{
    internal static class WorkbookFile
    {
        private static readonly Uri _workbookPartUri = new Uri("/standin/workbook.xml", UriKind.Relative);

        /// <summary>
        /// A file that is no package, or holds no part of the stand-in, opens with one empty sheet.
        /// </summary>
        public static void Load(Workbook workbook)
        {
            Package package = TryOpen(workbook.FullName);
            if (package == null)
            {
                workbook.AddWorksheet(null);
                return;
            }

            using (package)
            {
                if (package.PartExists(_workbookPartUri))
                {
                    using (Stream stream = package.GetPart(_workbookPartUri).GetStream())
                    {
                        ReadWorkbook(workbook, XElement.Load(stream));
                    }
                }
                else
                {
                    workbook.AddWorksheet(null);
                }

                CustomPropertiesPart.Read(package, (DocumentPropertyCollection)workbook.CustomDocumentProperties);
            }

            workbook.Saved = true;
        }

        public static void Save(Workbook workbook, string fullName)
        {
            if (File.Exists(fullName) && !PackageFile.IsPackage(fullName))
            {
                File.Delete(fullName);
            }

            using (Package package = Package.Open(fullName, FileMode.OpenOrCreate, FileAccess.ReadWrite))
            {
                PackageFile.WritePart(package, _workbookPartUri, "application/xml", WriteWorkbook(workbook));
                CustomPropertiesPart.Write(package, (DocumentPropertyCollection)workbook.CustomDocumentProperties);
            }
        }

        private static object ParseValue(string type, string text)
        {
            switch (type)
            {
                case "n":
                    return double.Parse(text, CultureInfo.InvariantCulture);
                case "b":
                    return text == "1";
                case "d":
                    return DateTime.FromBinary(long.Parse(text, CultureInfo.InvariantCulture));
                default:
                    return text;
            }
        }

        private static void ReadWorkbook(Workbook workbook, XElement xWorkbook)
        {
            foreach (XElement xCache in xWorkbook.Elements("pivotCache"))
            {
                workbook.PivotCacheList.Add(new PivotCache(workbook, (XlPivotTableSourceType)(int)xCache.Attribute("type"), (string)xCache.Attribute("source")));
            }

            foreach (XElement xSheet in xWorkbook.Elements("sheet"))
            {
                string name = (string)xSheet.Attribute("name");
                if ((string)xSheet.Attribute("kind") == "chart")
                {
                    workbook.SheetList.Add(new Chart(workbook, name));
                    continue;
                }

                var sheet = new Worksheet(workbook, name);
                workbook.SheetList.Add(sheet);
                foreach (XElement xCell in xSheet.Elements("cell"))
                {
                    var cell = new Cell
                    {
                        Formula = (string)xCell.Attribute("f"),
                        NumberFormat = (string)xCell.Attribute("nf") ?? "General",
                        HorizontalAlignment = (int?)xCell.Attribute("ha") ?? (int)XlHAlign.xlHAlignGeneral,
                        Pattern = (int?)xCell.Attribute("pattern") ?? (int)XlPattern.xlPatternNone,
                        Color = (int?)xCell.Attribute("color") ?? 0xFFFFFF,
                    };
                    string type = (string)xCell.Attribute("t");
                    if (type != null)
                    {
                        cell.Value = ParseValue(type, xCell.Value);
                    }

                    sheet.SetCell((int)xCell.Attribute("r"), (int)xCell.Attribute("c"), cell);
                }

                foreach (XElement xTable in xSheet.Elements("pivotTable"))
                {
                    int row = (int)xTable.Attribute("r"), column = (int)xTable.Attribute("c");
                    var table = new PivotTable(workbook.PivotCacheList[(int)xTable.Attribute("cache") - 1], (string)xTable.Attribute("name"), new Range(sheet, row, column, row, column));
                    table.Tag = (string)xTable.Attribute("tag");
                    sheet.PivotTableList.Add(table);
                }

                // Hidden states are set last: the last visible sheet cannot be hidden.
                sheet.SetVisibleOnLoad((XlSheetVisibility)((int?)xSheet.Attribute("visible") ?? (int)XlSheetVisibility.xlSheetVisible));
            }

            foreach (XElement xName in xWorkbook.Elements("name"))
            {
                workbook.Names.Add((string)xName.Attribute("name"), (string)xName.Attribute("refersTo"));
            }

            // Unlike Excel, which reopens a workbook on the sheet that was active when it was
            // saved, this stub stores no active sheet and activates the first visible sheet in
            // file order.
            object first = workbook.SheetList.FirstOrDefault(Workbook.IsVisible);
            if (first != null)
            {
                workbook.ActivateSheet(first);
            }
        }

        private static Package TryOpen(string path)
        {
            try
            {
                return Package.Open(path, FileMode.Open, FileAccess.Read);
            }
            catch (Exception)
            {
                return null;
            }
        }

        private static byte[] WriteWorkbook(Workbook workbook)
        {
            var xWorkbook = new XElement("workbook");
            foreach (PivotCache cache in workbook.PivotCacheList)
            {
                xWorkbook.Add(new XElement("pivotCache", new XAttribute("type", (int)cache.SourceType), new XAttribute("source", Convert.ToString(cache.SourceData))));
            }

            foreach (object item in workbook.SheetList)
            {
                if (item is Chart chart)
                {
                    xWorkbook.Add(new XElement("sheet", new XAttribute("name", chart.Name), new XAttribute("kind", "chart")));
                    continue;
                }

                // Embedded charts in a worksheet's ChartObjectList are never written, so unlike in
                // Excel they are gone after a save and reopen; a chart sheet keeps only its name.
                var sheet = (Worksheet)item;
                var xSheet = new XElement("sheet", new XAttribute("name", sheet.Name), new XAttribute("visible", (int)sheet.Visible));
                foreach (var entry in sheet.CellMap.OrderBy(i => i.Key.Row).ThenBy(i => i.Key.Column))
                {
                    Cell cell = entry.Value;
                    var xCell = new XElement("cell", new XAttribute("r", entry.Key.Row), new XAttribute("c", entry.Key.Column),
                        new XAttribute("nf", Convert.ToString(cell.NumberFormat, CultureInfo.InvariantCulture)),
                        new XAttribute("ha", cell.HorizontalAlignment), new XAttribute("pattern", cell.Pattern), new XAttribute("color", cell.Color));
                    if (cell.Formula != null)
                    {
                        xCell.Add(new XAttribute("f", cell.Formula));
                    }
                    else if (cell.Value != null)
                    {
                        switch (cell.Value)
                        {
                            case double number:
                                xCell.Add(new XAttribute("t", "n"), number.ToString("R", CultureInfo.InvariantCulture));
                                break;
                            case bool flag:
                                xCell.Add(new XAttribute("t", "b"), flag ? "1" : "0");
                                break;
                            case DateTime date:
                                xCell.Add(new XAttribute("t", "d"), date.ToBinary().ToString(CultureInfo.InvariantCulture));
                                break;
                            default:
                                xCell.Add(new XAttribute("t", "s"), Convert.ToString(cell.Value, CultureInfo.InvariantCulture));
                                break;
                        }
                    }

                    xSheet.Add(xCell);
                }

                foreach (PivotTable table in sheet.PivotTableList)
                {
                    var xTable = new XElement("pivotTable", new XAttribute("name", table.Name), new XAttribute("cache", table.CacheIndex),
                        new XAttribute("r", table.TableRange1?.Row ?? 1), new XAttribute("c", table.TableRange1?.Column ?? 1));
                    if (table.Tag != null)
                    {
                        xTable.Add(new XAttribute("tag", table.Tag));
                    }

                    xSheet.Add(xTable);
                }

                xWorkbook.Add(xSheet);
            }

            foreach (Name name in workbook.Names)
            {
                xWorkbook.Add(new XElement("name", new XAttribute("name", name.Name), new XAttribute("refersTo", name.RefersTo)));
            }

            return System.Text.Encoding.UTF8.GetBytes(xWorkbook.ToString());
        }
    }
}
