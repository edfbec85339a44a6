/*
 * Stores an analysis workbook's metadata and categories in two columns of the admin sheet and
 * reads them back. Deserialize reads both columns with column readers in a fixed sequence and
 * builds an AnalysisMetaData. Serialize writes them with column writers in that same sequence, so
 * each read must match a write in both order and kind. A count comes before each repeated block.
 * Booleans are stored as "1" or "0", numbers and dates in the invariant culture, and views as XML.
 * The instance owns the sheet field and the metadata and disposes them together.
 */
using System;
using System.Globalization;
using System.IO;
using System.Runtime.Serialization;
using System.Text;
using System.Xml;
using Jalrator.AnalysisServiceReference;
using Jalrator.Profit.Office.Client;
using Microsoft.Office.Interop.Excel;

namespace Jalrator.Profit.Office.Analysis
{
	/// <summary>
	/// The very hidden admin sheet of an analysis workbook. Column 1 holds the metadata (flags,
	/// members, their views, field columns and sort columns), column 2 the categories, one value per
	/// row. Range references are written as reference formulas, so Excel moves them with inserted
	/// or deleted rows. An empty A1 means the sheet holds no data yet.
	/// </summary>
	internal class AdminDataSheet : DisposableTracker
	{
		/// <summary>
		/// Each column starts with its marker, and reading checks the marker first. Any other first
		/// value is rejected in the metadata column, while in the categories column it means there
		/// are no categories.
		/// </summary>
		private const string MetaDataMarker = "JalratorAnalysisMetaData1";
		private const string CategoriesMarker = "JalratorAnalysisCategories1";
		private const int MetaDataColumn = 1;
		private const int CategoriesColumn = 2;

		private C<Worksheet> _nativeWorkSheet;
		private AnalysisMetaData _metaData;

		private AdminDataSheet(C<Worksheet> nativeWorkSheet, AnalysisMetaData metaData)
		{
			// The sheet is wrapped as owner, because the caller's wrapper belongs to a list that is
			// disposed after this returns.
			_nativeWorkSheet = nativeWorkSheet.WrapAsOwner();
			_metaData = metaData;
		}

		/// <summary>
		/// Base disposal runs first. The metadata and the sheet field are disposed only on explicit
		/// disposal, not from a finalizer.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);
			if (disposing)
			{
				Disposer.Dispose(ref _metaData);
				Disposer.Dispose(ref _nativeWorkSheet);
			}
		}

		/// <summary>
		/// Takes ownership of metaData, so disposing the returned sheet disposes it as well.
		/// </summary>
		public static AdminDataSheet Create(C<Worksheet> nativeWorkSheet, AnalysisMetaData metaData)
		{
			return new AdminDataSheet(nativeWorkSheet, metaData);
		}

		/// <summary>
		/// Builds a fresh metadata object and fills it from both columns. On any failure, such as a
		/// wrong marker, an unparsable count or bad view XML, the partly filled metadata is
		/// disposed and a MessageException with the corrupted-workbook text is thrown, with the
		/// original exception as its inner exception.
		/// </summary>
		public static AdminDataSheet Deserialize(C<Worksheet> nativeWorkSheet)
		{
			var metaData = new AnalysisMetaData();
			try
			{
				ReadMetaData(nativeWorkSheet, metaData);
				ReadCategories(nativeWorkSheet, metaData);
				return new AdminDataSheet(nativeWorkSheet, metaData);
			}
			catch (Exception exception)
			{
				metaData.Dispose();
				throw new MessageException(SR.WorkbookCorrupted, exception);
			}
		}

		/// <summary>
		/// MetaData rewrites both columns, so a sheet written this way holds both markers.
		/// Categories rewrites column 2 only and leaves column 1 and its reference formulas as they
		/// are.
		/// </summary>
		public void Serialize(AdminDataSerializationType serializationType)
		{
			switch (serializationType)
			{
				case AdminDataSerializationType.MetaData:
					WriteMetaData();
					WriteCategories();
					break;
				case AdminDataSerializationType.Categories:
					WriteCategories();
					break;
				default:
					throw new Exception("Unknown serialization type: " + serializationType);
			}
		}

		public AnalysisMetaData MetaData
		{
			get { return _metaData; }
		}

		public C<Worksheet> NativeWorkSheet
		{
			get { return _nativeWorkSheet; }
		}

		private static void ReadMetaData(C<Worksheet> sheet, AnalysisMetaData metaData)
		{
			var reader = new SheetColumnReader(sheet, MetaDataColumn);
			// Any first value other than the marker throws, an empty cell included, and
			// Deserialize turns that into the corrupted-workbook error.
			if (reader.GetNextString() != MetaDataMarker)
				throw new Exception("Unknown admin sheet format.");

			// These eight header values come in the order WriteMetaData adds them. Because nothing
			// but position identifies a value, swapping two of these lines would assign flags to
			// the wrong properties without any error.
			metaData.SystemId = reader.GetNextString();
			metaData.AnaylsisId = reader.GetNextString();
			metaData.IsCustom = GetNextBoolean(reader);
			metaData.IsViewSpecific = GetNextBoolean(reader);
			metaData.ContainsSensitiveData = GetNextBoolean(reader);
			metaData.UseHourMinuteTimespanFormat = GetNextBoolean(reader);
			metaData.IsMaintenanceAllowed = GetNextBoolean(reader);
			metaData.NeedsClientHandler = GetNextBoolean(reader);

			// Each member block is made of the view XML, the member id, the custom flag and two
			// references, then a counted list of field columns (id, reference) and a counted list
			// of sort columns (id, order, reference). For example, a member with 3 field columns
			// and 1 sort column takes 5 + 1 + 3×2 + 1 + 3 = 16 cells.
			int memberCount = reader.GetNextInt32();
			for (int i = 0; i < memberCount; i++)
			{
				// The view is read before the member exists, because the member is constructed
				// from a DTO that carries the view.
				var viewDto = DeserializeView(reader.GetNextString());
				var member = new AnalysisMemberMetaData(new AnalysisMemberMetaDataDto { View = viewDto });
				metaData.Members.Add(member);
				member.MemberId = reader.GetNextString();
				member.IsCustom = GetNextBoolean(reader);
				ReadReference(reader, member.FirstHeaderCellReference);
				ReadReference(reader, member.DataRangeReference);

				int fieldColumnCount = reader.GetNextInt32();
				for (int j = 0; j < fieldColumnCount; j++)
				{
					var fieldColumn = new FieldColumn { FieldId = reader.GetNextString() };
					member.FieldColumns.Add(fieldColumn);
					ReadReference(reader, fieldColumn.FieldCellReference);
				}

				int sortColumnCount = reader.GetNextInt32();
				for (int j = 0; j < sortColumnCount; j++)
				{
					var sortColumn = new SortColumn { FieldId = reader.GetNextString() };
					member.SortColumns.Add(sortColumn);
					sortColumn.Order = (SortOrder)reader.GetNextInt32();
					ReadReference(reader, sortColumn.CellReference);
				}
			}
		}

		private static void ReadCategories(C<Worksheet> sheet, AnalysisMetaData metaData)
		{
			var reader = new SheetColumnReader(sheet, CategoriesColumn);
			// Workbooks without categories have an empty column.
			if (reader.GetNextString() != CategoriesMarker)
				return;

			int categoryCount = reader.GetNextInt32();
			for (int i = 0; i < categoryCount; i++)
			{
				// The value type is read before the items because each item's minimum is parsed
				// according to it. With Numeric, the text 12.5 becomes the decimal 12.5.
				var category = new Category((CategoryValueType)reader.GetNextInt32());
				category.Description = reader.GetNextString();
				int itemCount = reader.GetNextInt32();
				for (int j = 0; j < itemCount; j++)
				{
					var item = new CategoryItem { Description = reader.GetNextString() };
					item.MinValue2 = new CatValue(category.ValueType, ParseCategoryValue(reader.GetNextString(), category.ValueType));
					category.Items.Add(item);
				}
				metaData.Categories.Add(category);
			}
		}

		/// <summary>
		/// A reference cell holding a formula becomes the reference's storage cell, so the reference
		/// follows the cell's formula when Excel moves it; an empty cell is an empty reference.
		/// </summary>
		private static void ReadReference(SheetColumnReader reader, RangeReference reference)
		{
			C<Range> cell = reader.GetNextRange();
			// For a constant, Formula gives its text, and for an empty cell it gives an empty
			// string. Such a cell fails the '=' test, and its range is disposed instead of kept.
			var formula = cell.Com.Formula as string;
			if (!string.IsNullOrEmpty(formula) && formula[0] == '=')
				reference.StorageCell = cell;
			else
				cell.Dispose();
		}

		/// <summary>
		/// Writes column 1 in exactly the order ReadMetaData reads it, with each count ahead of its
		/// items.
		/// </summary>
		private void WriteMetaData()
		{
			var writer = new SheetColumnWriter(_nativeWorkSheet, MetaDataColumn);
			writer.AddValue(MetaDataMarker);
			writer.AddValue(_metaData.SystemId);
			writer.AddValue(_metaData.AnaylsisId);
			AddBoolean(writer, _metaData.IsCustom);
			AddBoolean(writer, _metaData.IsViewSpecific);
			AddBoolean(writer, _metaData.ContainsSensitiveData);
			AddBoolean(writer, _metaData.UseHourMinuteTimespanFormat);
			AddBoolean(writer, _metaData.IsMaintenanceAllowed);
			AddBoolean(writer, _metaData.NeedsClientHandler);

			writer.AddValue(ToText(_metaData.Members.Count));
			foreach (var member in _metaData.Members)
			{
				writer.AddValue(SerializeView(member.View));
				writer.AddValue(member.MemberId);
				AddBoolean(writer, member.IsCustom);
				AddReference(writer, member.FirstHeaderCellReference);
				AddReference(writer, member.DataRangeReference);

				writer.AddValue(ToText(member.FieldColumns.Count));
				foreach (var fieldColumn in member.FieldColumns)
				{
					writer.AddValue(fieldColumn.FieldId);
					AddReference(writer, fieldColumn.FieldCellReference);
				}

				writer.AddValue(ToText(member.SortColumns.Count));
				foreach (var sortColumn in member.SortColumns)
				{
					writer.AddValue(sortColumn.FieldId);
					writer.AddValue(ToText((int)sortColumn.Order));
					AddReference(writer, sortColumn.CellReference);
				}
			}

			writer.Commit();
		}

		private void WriteCategories()
		{
			var writer = new SheetColumnWriter(_nativeWorkSheet, CategoriesColumn);
			writer.AddValue(CategoriesMarker);
			writer.AddValue(ToText(_metaData.Categories.Count));
			foreach (var category in _metaData.Categories)
			{
				writer.AddValue(ToText((int)category.ValueType));
				writer.AddValue(category.Description);
				writer.AddValue(ToText(category.Items.Count));
				foreach (var item in category.Items)
				{
					writer.AddValue(item.Description);
					// An item without a CatValue and an item whose value is null both become an
					// empty cell. ParseCategoryValue reads that cell back as null, so the item for
					// empty cells keeps its meaning after a round trip.
					writer.AddValue(FormatCategoryValue(item.MinValue2 == null ? null : item.MinValue2.Value));
				}
			}

			writer.Commit();
		}

		/// <summary>
		/// An empty reference gives up its storage cell, because the column is rewritten and the old
		/// cell may then hold another value.
		/// </summary>
		private static void AddReference(SheetColumnWriter writer, RangeReference reference)
		{
			if (reference.IsEmpty)
			{
				reference.Clear();
				writer.AddValue(string.Empty);
			}
			else
			{
				writer.AddReference(reference);
			}
		}

		private static void AddBoolean(SheetColumnWriter writer, bool value)
		{
			// GetNextBoolean treats anything but "1" as false, an empty cell included.
			writer.AddValue(value ? "1" : "0");
		}

		private static bool GetNextBoolean(SheetColumnReader reader)
		{
			return reader.GetNextString() == "1";
		}

		private static string ToText(int value)
		{
			return value.ToString(CultureInfo.InvariantCulture);
		}

		/// <summary>
		/// Uses round-trip formats. Decimals are written in invariant notation (12.5, never 12,5),
		/// and dates use the "o" format, which keeps fractional seconds and the DateTime kind for
		/// the RoundtripKind parse. Any other value is cast to string.
		/// </summary>
		private static string FormatCategoryValue(object value)
		{
			switch (value)
			{
				case null:
					return string.Empty;
				case decimal number:
					return number.ToString(CultureInfo.InvariantCulture);
				case DateTime date:
					return date.ToString("o", CultureInfo.InvariantCulture);
				default:
					return (string)value;
			}
		}

		/// <summary>
		/// Reverses FormatCategoryValue. Empty text is the empty value for every type, and Text
		/// values come back unchanged.
		/// </summary>
		private static object ParseCategoryValue(string text, CategoryValueType valueType)
		{
			if (string.IsNullOrEmpty(text))
				return null;

			switch (valueType)
			{
				case CategoryValueType.Numeric:
					return decimal.Parse(text, CultureInfo.InvariantCulture);
				case CategoryValueType.Date:
					return DateTime.Parse(text, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind);
				default:
					return text;
			}
		}

		/// <summary>
		/// The view is kept as its service object in XML, so that the view metadata (and its hash)
		/// is built the same way as from the server.
		/// </summary>
		private static string SerializeView(AnalysisMemberViewMetaData view)
		{
			var dto = new AnalysisMemberViewMetaDataDto
			{
				SystemId = view.SystemId,
				ViewId = view.ViewId,
				Description = view.Description,
				IsInMemoryView = view.IsInMemoryView,
				Fields = new AnalysisDataSourceFieldMetaDataDto[view.Fields.Count]
			};
			int index = 0;
			// Fields are copied in the order the view's dictionary gives its values, and that
			// order becomes the array order in the XML.
			foreach (var field in view.Fields.Values)
			{
				dto.Fields[index++] = new AnalysisDataSourceFieldMetaDataDto
				{
					Id = field.Id,
					Description = field.Description,
					ColumnHeader = field.ColumnHeader,
					DataType = (int)field.DataType,
					ControlType = (int)field.ControlType,
					GroupDigits = field.GroupDigits,
					DecimalCount = field.DecimalCount
				};
			}

			var builder = new StringBuilder();
			using (var writer = XmlWriter.Create(builder, new XmlWriterSettings { OmitXmlDeclaration = true }))
			{
				new DataContractSerializer(typeof(AnalysisMemberViewMetaDataDto)).WriteObject(writer, dto);
			}
			return builder.ToString();
		}

		private static AnalysisMemberViewMetaDataDto DeserializeView(string xml)
		{
			// Reads back the XML that SerializeView produced. A malformed string throws, and
			// Deserialize reports that as a corrupted workbook.
			using (var reader = XmlReader.Create(new StringReader(xml)))
			{
				return (AnalysisMemberViewMetaDataDto)new DataContractSerializer(typeof(AnalysisMemberViewMetaDataDto)).ReadObject(reader);
			}
		}
	}
}
