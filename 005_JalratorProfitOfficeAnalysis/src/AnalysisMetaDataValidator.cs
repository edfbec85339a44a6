using System;
using System.Collections.Generic;
using System.Linq;
using Jalrator.AnalysisServiceReference;
using Jalrator.Profit.Office.Client;
using Microsoft.Office.Interop.Excel;

namespace Jalrator.Profit.Office.Analysis
{
	/// <summary>
	/// Brings the workbook's structure in line with the analysis metadata on the server: members
	/// are added, updated or removed, each member gets its data sheet (header row with one column
	/// per view field, data range of the header and at least two rows), and the metadata is written
	/// back to the admin sheet.
	/// </summary>
	internal static class AnalysisMetaDataValidator
	{
		/// <summary>
		/// Excel refuses longer sheet names and these characters in them.
		/// </summary>
		private const int SheetNameMaxLength = 31;
		private static readonly char[] _invalidSheetNameCharacters = { ':', '\\', '/', '?', '*', '[', ']' };

		public static void ValidateRemote(ProgressTask progress, ManagedWorkbook workbook)
		{
			Validate(progress, workbook, false);
		}

		public static void Validate(ProgressTask progress, ManagedWorkbook workbook, bool recreate)
		{
			using (progress.CreateContext())
			{
				var metaDataDto = ReadMetaData(progress, workbook);
				if (progress.IsCancelled)
				{
					return;
				}

				progress.Info.Text = SR.CheckingStructure;
				var metaData = workbook.MetaData;
				metaData.IsCustom = metaDataDto.IsCustom;
				metaData.IsViewSpecific = metaDataDto.IsViewSpecific;
				metaData.ContainsSensitiveData = metaDataDto.ContainsSensitiveData;
				metaData.NeedsClientHandler = metaDataDto.NeedsClientHandler;

				var memberDtos = metaDataDto.Members ?? new AnalysisMemberMetaDataDto[0];

				var members = new List<AnalysisMemberMetaData>();
				foreach (var memberDto in memberDtos)
				{
					var member = MergeMember(metaData, memberDto);
					ValidateMember(progress, workbook, member, recreate);
					members.Add(member);
				}

				// Members the server no longer has lose their data sheet; this comes last, so that a
				// workbook keeps a visible sheet.
				foreach (var member in metaData.Members.ToArray())
				{
					if (!members.Contains(member))
					{
						RemoveMember(workbook, member);
					}
				}

				progress.Info.Text = SR.SavingStructuralChanges;
				workbook.WriteMetaData(AdminDataSerializationType.MetaData);
				workbook.ValidateVisibleSheetAvailable();
				workbook.IsValidated = true;
			}

			workbook.ManagedApp.NotifyDataSheetValidationCompleted(workbook);
		}

		public static void Validate(ProgressTask progress, ManagedDataSheet dataSheet, bool recreate)
		{
			var workbook = dataSheet.ManagedWorkbook;
			using (progress.CreateContext())
			{
				var metaDataDto = ReadMetaData(progress, workbook);
				if (progress.IsCancelled)
				{
					return;
				}

				progress.Info.Text = SR.CheckingStructure;
				var memberDto = (metaDataDto.Members ?? new AnalysisMemberMetaDataDto[0])
					.FirstOrDefault(i => i.MemberId.EqualsAnyCase(dataSheet.MemberMetaData.MemberId));
				if (memberDto == null)
				{
					throw new MessageException(SR.SheetUpdateFailedByMetaDataMismatch(dataSheet.Name, dataSheet.MemberMetaData.View.Description));
				}

				var member = MergeMember(workbook.MetaData, memberDto);
				ValidateMember(progress, workbook, member, recreate);

				progress.Info.Text = SR.SavingStructuralChanges;
				workbook.WriteMetaData(AdminDataSerializationType.MetaData);
			}

			workbook.ManagedApp.NotifyDataSheetValidationCompleted(dataSheet);
		}

		/// <summary>
		/// Writes each field's column header from the view into its header cell again.
		/// </summary>
		public static void UpdateColumnHeaders(ManagedDataSheet dataSheet)
		{
			var member = dataSheet.MemberMetaData;
			foreach (var fieldColumn in member.FieldColumns)
			{
				AnalysisDataSourceFieldMetaData field;
				C<Range> cell;
				if (!member.View.Fields.TryGetValue(fieldColumn.FieldId, out field) ||
					!fieldColumn.FieldCellReference.TryGetTargetRangeOnSheet(dataSheet.NativeSheet, out cell))
				{
					throw new MessageException(SR.MissingColunHeaders + dataSheet.Name);
				}

				using (cell)
				{
					cell.Com.Value = field.ColumnHeader;
				}
			}
		}

		private static AnalysisMetaDataDto ReadMetaData(ProgressTask progress, ManagedWorkbook workbook)
		{
			progress.Info.Text = SR.RetrievingDataFromServer;
			return workbook.ReadMetaDataDto();
		}

		/// <summary>
		/// Adds the member when it is new; an existing member takes the server's view.
		/// </summary>
		private static AnalysisMemberMetaData MergeMember(AnalysisMetaData metaData, AnalysisMemberMetaDataDto memberDto)
		{
			AnalysisMemberMetaData member;
			if (metaData.Members.TryGetItem(memberDto.MemberId, out member))
			{
				member.IsCustom = memberDto.IsCustom;
				member.View = new AnalysisMemberViewMetaData(memberDto.View);
			}
			else
			{
				member = new AnalysisMemberMetaData(memberDto);
				metaData.Members.Add(member);
			}

			return member;
		}

		private static void RemoveMember(ManagedWorkbook workbook, AnalysisMemberMetaData member)
		{
			ManagedDataSheet dataSheet = workbook.DataSheets.FirstOrDefault(i => i.MemberMetaData == member);
			if (dataSheet != null)
			{
				dataSheet.NativeSheet.TryDelete();
				workbook.TryRemoveDataSheet(member.MemberId);
				dataSheet.Dispose();
			}

			workbook.MetaData.Members.Remove(member.MemberId);
			member.Dispose();
		}

		/// <summary>
		/// Finds or creates the member's data sheet and rebuilds its field columns when asked to or
		/// when they no longer match the view's fields.
		/// </summary>
		private static void ValidateMember(ProgressTask progress, ManagedWorkbook workbook, AnalysisMemberMetaData member, bool recreate)
		{
			ManagedDataSheet dataSheet = workbook.DataSheets.FirstOrDefault(i => i.MemberMetaData.MemberId.EqualsAnyCase(member.MemberId));
			if (dataSheet == null)
			{
				C<Worksheet> nativeSheet;
				if (member.DataRangeReference.TryGetTargetSheet(workbook, out nativeSheet))
				{
					using (nativeSheet)
					{
						dataSheet = new ManagedDataSheet(workbook, nativeSheet, member);
					}

					workbook.RegisterDataSheet(dataSheet);
				}
			}

			if (dataSheet == null)
			{
				progress.Info.Text = SR.CreatingNewDataSheet;
				using (var nativeSheet = workbook.NativeWorkbook.AddWorksheet())
				{
					nativeSheet.Com.Name = GetNewSheetName(workbook, member.View.Description);
					member.FirstHeaderCellReference.Clear();
					member.DataRangeReference.Clear();
					member.FieldColumns.Dispose();
					dataSheet = new ManagedDataSheet(workbook, nativeSheet, member);
				}

				workbook.RegisterDataSheet(dataSheet);
				RebuildFieldColumns(progress, dataSheet);
			}
			else if (recreate || !IsMatchingView(dataSheet))
			{
				RebuildFieldColumns(progress, dataSheet);
			}

			// Sort columns of fields that left the view are dropped.
			foreach (var sortColumn in member.SortColumns.ToArray())
			{
				if (!member.FieldColumns.ContainsKey(sortColumn.FieldId))
				{
					member.SortColumns.Remove(sortColumn.FieldId);
					sortColumn.Dispose();
				}
			}
		}

		/// <summary>
		/// True when the field columns are the view's fields in the view's order and all are on
		/// the sheet with a data range.
		/// </summary>
		private static bool IsMatchingView(ManagedDataSheet dataSheet)
		{
			var member = dataSheet.MemberMetaData;
			var fieldIds = member.View.Fields.Keys.ToArray();
			if (fieldIds.Length != member.FieldColumns.Count || member.DataRangeReference.IsEmpty)
			{
				return false;
			}

			for (int i = 0; i < fieldIds.Length; i++)
			{
				if (!member.FieldColumns[i].FieldId.EqualsAnyCase(fieldIds[i]))
				{
					return false;
				}
			}

			try
			{
				dataSheet.FieldHeaderRange = dataSheet.InvalidateFieldColumnHeaderRange();
			}
			catch
			{
				return false;
			}

			return member.FieldColumns.Count == fieldIds.Length;
		}

		/// <summary>
		/// Writes one header per view field from the first header cell on, inserting or deleting
		/// sheet columns so that calculation columns to the right keep their place after the
		/// fields, and sets the data range to the header row and the data rows (at least two).
		/// </summary>
		private static void RebuildFieldColumns(ProgressTask progress, ManagedDataSheet dataSheet)
		{
			var member = dataSheet.MemberMetaData;
			var sheet = dataSheet.NativeSheet;

			int headerRow = 1;
			int firstColumn = 1;
			C<Range> firstHeaderCell;
			if (member.FirstHeaderCellReference.TryGetTargetRangeOnSheet(sheet, out firstHeaderCell))
			{
				using (firstHeaderCell)
				{
					headerRow = firstHeaderCell.Com.Row;
					firstColumn = firstHeaderCell.Com.Column;
				}
			}

			int lastRow = headerRow + 2;
			C<Range> dataRangeWithHeader;
			if (dataSheet.TryGetDataRangeWithHeader(out dataRangeWithHeader))
			{
				using (dataRangeWithHeader)
				{
					lastRow = Math.Max(lastRow, dataRangeWithHeader.GetLastRow());
				}
			}

			// The old field columns are those whose header cells are still on the sheet.
			int oldCount = 0;
			foreach (var fieldColumn in member.FieldColumns)
			{
				C<Range> cell;
				if (fieldColumn.FieldCellReference.TryGetTargetRangeOnSheet(sheet, out cell))
				{
					cell.Dispose();
					oldCount++;
				}
			}

			var fields = member.View.Fields.Values.ToArray();
			int newCount = fields.Length;
			if (newCount > oldCount && oldCount > 0)
			{
				using (var columns = sheet.GetColumnRange(firstColumn + oldCount, firstColumn + newCount - 1))
				{
					columns.Com.Insert(XlInsertShiftDirection.xlShiftToRight);
				}
			}
			else if (newCount < oldCount)
			{
				progress.Info.Text = SR.RemovingColumns;
				using (var columns = sheet.GetColumnRange(firstColumn + newCount, firstColumn + oldCount - 1))
				{
					columns.Com.Delete(XlDeleteShiftDirection.xlShiftToLeft);
				}
			}

			dataSheet.FieldHeaderRange = null;
			member.FieldColumns.Dispose();
			for (int i = 0; i < newCount; i++)
			{
				var fieldColumn = new FieldColumn { FieldId = fields[i].Id };
				using (var cell = sheet.GetRange(headerRow, firstColumn + i))
				{
					cell.SetText(fields[i].ColumnHeader);
					fieldColumn.FieldCellReference.SetTargetRange(cell);
				}

				member.FieldColumns.Add(fieldColumn);
			}

			using (var cell = sheet.GetRange(headerRow, firstColumn))
			{
				member.FirstHeaderCellReference.SetTargetRange(cell);
			}

			using (var range = sheet.GetRange(headerRow, firstColumn, lastRow, firstColumn + Math.Max(newCount, 1) - 1))
			{
				member.DataRangeReference.SetTargetRange(range);
			}

			// Sort columns point at their field's header cell, whose column is the sort key.
			foreach (var sortColumn in member.SortColumns)
			{
				FieldColumn fieldColumn;
				if (member.FieldColumns.TryGetItem(sortColumn.FieldId, out fieldColumn))
				{
					sortColumn.CellReference.TargetAddress = fieldColumn.FieldCellReference.TargetAddress;
				}
			}
		}

		/// <summary>
		/// The view's description made into a sheet name that is valid and not yet used.
		/// </summary>
		private static string GetNewSheetName(ManagedWorkbook workbook, string description)
		{
			string baseName = new string((description ?? string.Empty).Where(i => Array.IndexOf(_invalidSheetNameCharacters, i) < 0).ToArray()).Trim('\'', ' ');
			if (baseName.Length == 0)
			{
				baseName = SR.NewDataSheetname;
			}

			var sheetNames = new HashSet<string>(workbook.GetSheetNames(), StringComparer.OrdinalIgnoreCase);
			string name = Truncate(baseName, SheetNameMaxLength);
			for (int number = 2; sheetNames.Contains(name); number++)
			{
				string suffix = " (" + number + ")";
				name = Truncate(baseName, SheetNameMaxLength - suffix.Length) + suffix;
			}

			return name;
		}

		private static string Truncate(string text, int length)
		{
			return text.Length > length ? text.Substring(0, length) : text;
		}
	}
}
