using System;
using System.Text.RegularExpressions;
using Jalrator.Profit.Office.Client;
using Microsoft.CSharp.RuntimeBinder;
using Microsoft.Office.Interop.Excel;

namespace Jalrator.Profit.Office.Analysis
{
	/// <summary>
	/// Class that represents a range reference (either absolute or relative) to a target range that is
	/// location somewhere in the workbook. It can also be empty, in which case it does not refer to a
	/// target (and therefore has no address).
	/// A reference is stored in a cell in the workbook, which is here refered to as the storage location.
	/// This location is only here to manage the reference (and to know the local row/column when converting
	/// between absolute/relative references). GetRange etc do not refer to it (although there are member methods
	/// that may use the location as a starting point when resolving full targe ranges if the target range address is
	/// only specified relative to the storage location).
	/// Apart from an emtpy range reference, the reference has the format (?'sheet'.+)!(?'range'.+), where .+ is the
	/// reference, which is either .+ (ie the address is relative to the reference storage sheet) or  "('" (?'name'.+) "'" (ie
	/// the sheet name specified). The reference part itself has the format (?'cellRange'.+):(?'cellRange'.+), which is
	/// either only a row/column number (applicable when whole column ranges are used) or a cell reference.
	/// A valid example is: Sheet1!A1:B1.
	/// </summary>
	internal class RangeReference : DisposableTracker
	{
		/// <summary>
		/// The reference takes ownership of the storage cell and disposes it in Dispose, Clear or
		/// when StorageCell is replaced.
		/// </summary>
		public RangeReference(C<Range> storageCell)
		{
			_storageCell = storageCell;
		}

		public RangeReference()
		{
		}

		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);
			if (disposing)
				Disposer.Dispose(ref _storageCell);
		}

		public void Clear()
		{
			Disposer.Dispose(ref _storageCell);
			_targetAddress = null;
			_targetAddressFormula = null;
		}

		public C<Range> GetTargetRange(ManagedWorkbook workbook)
		{
			C<Range> result;
			if (TryGetTargetRange(workbook, out result))
				return result;
			// Thrown when the address does not parse or Excel rejects it; use TryGetTargetRange to
			// get false instead.
			throw new Exception("Failed to get range for: " + TargetAddress);
		}

		public void SetTargetRange(C<Range> targetRange)
		{
			TargetAddress = targetRange.GetFullAddress(false, false);
		}

		public bool TryGetTargetRange(ManagedWorkbook workBook, out C<Range> range)
		{
			return TryGetTargetRange(workBook.NativeWorkbook, out range);
		}

		public bool TryGetTargetRange(C<Workbook> workBook, out C<Range> range)
		{
			string sheetName, address;
			if (TryParseTargetAddress(out sheetName, out address))
			{
				C<Worksheet> sheet = null;
				// If the named sheet is not in the workbook, sheet stays null and false is returned.
				if (sheetName != null)
					workBook.TryGetWorksheet(sheetName, out sheet);
				else if (_storageCell != null)
					sheet = C.Wrap(_storageCell.Com.Worksheet);
				if (sheet != null)
				{
					using (sheet)
					{
						try
						{
							range = C.Wrap((Range)sheet.Com.Range[address]);
							return true;
						}
						catch
						{
							// We deliver false
						}
					}
				}
				else if (sheetName == null)
				{
					// Thrown when an address without a sheet name cannot be resolved because there
					// is no storage cell to give the sheet.
					throw new Exception("Failed to determine target sheet.");
				}
			}
			range = null;
			return false;
		}

		public bool TryGetTargetRangeOnSheet(C<Worksheet> sheet, out C<Range> range)
		{
			string sheetName, address;
			// An address without a sheet name gives a null sheetName here, which does not match,
			// so only sheet-qualified references resolve.
			if (TryParseTargetAddress(out sheetName, out address) && sheet.Com.Name.EqualsAnyCase(sheetName))
			{
				range = C.Wrap((Range)sheet.Com.Range[address]);
				return true;
			}
			range = null;
			return false;
		}

		public bool TryGetTargetSheet(ManagedWorkbook workBook, out C<Worksheet> sheet)
		{
			string sheetName, address;
			if (TryParseTargetAddress(out sheetName, out address) && sheetName != null)
			{
				workBook.NativeWorkbook.TryGetWorksheet(sheetName, out sheet);
				return sheet != null;
			}
			sheet = null;
			return false;
		}

		public static bool TryParseTargetAddress(string formula, out string sheetName, out string address)
		{
			return TryParseTargetAddress(formula, null, out sheetName, out address);
		}

		public bool IsEmpty
		{
			get { return string.IsNullOrEmpty(TargetAddress); }
		}

		public C<Range> StorageCell
		{
			get { return _storageCell; }
			set
			{
				Disposer.Dispose(ref _storageCell);
				_storageCell = value;
			}
		}

		public string TargetAddress
		{
			get
			{
				if (_storageCell != null)
				{
					// Reads the cell's formula on every get, so edits made in Excel to the storage
					// cell show up in TargetAddress.
					string currentFormula = (string)_storageCell.Com.Formula;
					// The parsed address is cached against the formula it came from and is parsed
					// again only when the formula has changed.
					if (currentFormula != _targetAddressFormula)
					{
						string sheetName, address;
						if (TryParseTargetAddress(currentFormula, _storageCell, out sheetName, out address))
						{
							_targetAddress = GetPureTargetAddres(currentFormula);
							_targetAddressFormula = currentFormula;
						}
						else
						{
							_targetAddress = null;
							_targetAddressFormula = null;
						}
					}
				}
				return _targetAddress;
			}
			set
			{
				// Strips a leading '=' so the stored address never starts with one, and the '=' is
				// added back only when written as a formula.
				_targetAddress = GetPureTargetAddres(value);
				if (_storageCell != null)
				{
					_targetAddressFormula = "=" + _targetAddress;
					_storageCell.Com.Formula = _targetAddressFormula;
					// An empty number format applies General, so Excel evaluates the text as a
					// reference formula.
					_storageCell.Com.NumberFormat = string.Empty; // Apply General format
				}
			}
		}

		private static string GetPureTargetAddres(string address)
		{
			// Values shorter than two characters, including a lone "=", count as no address.
			if (address == null || address.Length < 2)
				return null;
			if (address[0] == '=')
				return address.Substring(1);
			return address;
		}

		private bool TryParseTargetAddress(out string sheetName, out string address)
		{
			string formula;
			if (_storageCell != null)
				formula = (string)_storageCell.Com.Formula;
			else
				formula = _targetAddress;
			return TryParseTargetAddress(formula, _storageCell, out sheetName, out address);
		}

		private static bool TryParseTargetAddress(string formula, C<Range> sourceRange, out string sheetName, out string address)
		{
			if (!string.IsNullOrEmpty(formula))
			{
				Match match = _referenceRegex.Match(formula);
				if (match.Success)
				{
					Group group = match.Groups[1];
					if (group.Success)
					{
						sheetName = group.Value;
						// A quoted name needs at least two quotes and one character; doubled
						// quotes inside it stand for a single quote.
						if (sheetName.Length > 2)
						{
							if (sheetName[0] == '\'' && sheetName.LastCharacter() == '\'')
								sheetName = sheetName.Substring(1, sheetName.Length - 2).Replace("''", "'");
							else if (sheetName[0] == '#')
								match = null; // Invalid reference, we do not support R1C1 notation
						}
					}
					else if (sourceRange != null)
					{
						// With no sheet in the formula, the storage cell's own sheet is used.
						using (var c = new CC())
							sheetName = c.Add(sourceRange.Com.Worksheet).Name;
					}
					else
					{
						sheetName = null;
					}
					if (match != null)
					{
						address = match.Groups[2].Value;
						// Addresses that start with '#' are rejected.
						return address[0] != '#';
					}
				}
			}
			sheetName = null;
			address = null;
			return false;
		}

		public static string ConvertRowColumnToAddress(int row, int column)
		{
			return GetExcelColumnName(column) + row.ToString();
		}

		// From http://stackoverflow.com/questions/176602/how-do-i-generate-excel-column-names-in-c-sharp-or-whats-the-quickest-alphanumer
		public static string GetExcelColumnName(int nr)
		{
			// The column number is 1-based: for example, 28 gives basen 27, which gives "A" + "B"
			// = "AB".
			int basen = nr - 1;
			if (basen > 25)
				return GetExcelColumnName(basen / 26) + new string((char)('A' + basen % 26), 1);
			else
				return new string((char)('A' + basen), 1);
		}

		// Regular expression that matches an optionally quoted sheet name ('.*' or a string containing no "!" character) plus a Range address. The latter
		// is either a Column/Row number or a range in A1 or R1C1 format, all relative (<100000) or abolute ($).
		private static readonly Regex _referenceRegex = new Regex(@"^=?((?<1>'([^']|'')+'|[^!]+)\!)?(?<2>(\$?\d+|[A-Za-z]\d+[A-Za-z]\d+|\$?[A-Za-z]+\$?\d*)(:(\$?\d+|[A-Za-z]\d+[A-Za-z]\d+|\$?[A-Za-z]+\$?\d*))?)$", RegexOptions.ExplicitCapture);

		private C<Range> _storageCell;
		private string _targetAddress;
		private string _targetAddressFormula;
	}
}
