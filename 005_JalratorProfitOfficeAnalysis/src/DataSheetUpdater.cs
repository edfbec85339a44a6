/*
 * Refreshes the data sheets of a managed Excel workbook from analysis views and keeps each sheet's
 * two-row template intact between refreshes. The public static Update overloads create an updater
 * that validates metadata and then runs UpdateCore on each sheet. UpdateCore reads the data in
 * blocks, inserts rows above the template's last row, formats and converts each block in
 * column-major form, then transposes it into the cells. It then sorts the rows, fills the formula
 * columns down, trims the trailing empty row and runs the after-refresh macro. A sheet whose
 * update fails is validated and updated once more before an error is raised.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;

using Microsoft.Office.Interop.Excel;

using Jalrator.Profit.Office;
using Jalrator.Profit.Office.Client;
using Jalrator.Profit.Office.Analysis.Client;

namespace Jalrator.Profit.Office.Analysis
{
	/// <summary>
	/// Holds the progress task, target workbook and recreate flag for one update run; instances are
	/// created only through the static Update overloads.
	/// </summary>
	internal class DataSheetUpdater
	{
		ManagedWorkbook _managedWorkbook;
		ProgressTask _progress;
		bool _recreateDataSheets;
		/// <summary>
		/// Set on the first boolean conversion and reused for the rest of the run.
		/// </summary>
		string[] _boolTexts;

		DataSheetUpdater(ProgressTask progress, ManagedWorkbook managedWorkbook, bool recreateDataSheets)
		{
			_progress = progress;
			_managedWorkbook = managedWorkbook;
			_recreateDataSheets = recreateDataSheets;
		}

		/// <summary>
		/// Sorts the whole field data range of a sheet with no progress reporting; the data range
		/// is disposed after sorting.
		/// </summary>
		public static void ApplySorting(ManagedDataSheet dataSheet)
		{
			using (var dataRange = dataSheet.GetFieldDataRange())
			{
				ApplySorting(null, dataSheet, dataRange);
			}
		}

		public static void DeleteDataRows(ManagedWorkbook workbook)
		{
			foreach (var dataSheet in workbook.DataSheets)
			{
				DeleteDataRows(dataSheet);
			}
		}

		public static void DeleteDataRows(ManagedDataSheet dataSheet)
		{
			using (var dataRange = dataSheet.GetFieldDataRange())
			{
				DeleteDataRows(dataRange);
			}
		}

		/// <summary>
		/// Deleting the middle rows keeps only the template's first and last rows. Example: a range
		/// on rows 5 to 10 has 6 rows, so fromRow is 6 and toRow is 6 + 6 - 3 = 9, which deletes
		/// rows 6 to 9. With two or fewer rows nothing is deleted, and the range and its last full
		/// row are only cleared.
		/// </summary>
		public static void DeleteDataRows(C<Range> dataRange)
		{
			// Delete rows, just clearing is not enough, because some formatting remains (font color, background color)
			int rowCount = dataRange.GetRowCount();
			if (rowCount > 2)
			{
				int fromRow = dataRange.Com.Row + 1;
				int toRow = fromRow + rowCount - 3;
				using (var workSheet = dataRange.GetWorkSheet())
				using (var deleteRange = workSheet.GetRowRange(fromRow, toRow))
				{
					deleteRange.Com.Delete(XlDeleteShiftDirection.xlShiftUp);
				}
			}
			dataRange.Com.Clear();
			using (var workSheet = dataRange.GetWorkSheet())
			using (var deleteRange = workSheet.GetRowRange(dataRange.GetLastRow()))
			{
				deleteRange.Com.Clear();
			}
		}

		/// <summary>
		/// Retry is allowed only outside maintenance mode. Pivot tables are skipped after a cancel,
		/// but the workbook is still marked as updated.
		/// </summary>
		public static void Update(ProgressTask progress, ManagedWorkbook workBook, bool recreateDataSheets)
		{
			var updater = new DataSheetUpdater(progress, workBook, recreateDataSheets);
			updater.ValidateAndUpdateWorkbook(!workBook.IsMaintenanceMode);
			if (progress.IsCancelled == false)
			{
				PivotTableUpdater.UpdateAllPivotTables(workBook);
			}
			workBook.IsUpdated = true;
		}

		/// <summary>
		/// Unlike the workbook overload, this one updates the sheet's pivot tables even if the
		/// progress task was cancelled.
		/// </summary>
		public static void Update(ProgressTask progress, ManagedDataSheet dataSheet, bool recreateDataSheets)
		{
			var updater = new DataSheetUpdater(progress, dataSheet.ManagedWorkbook, recreateDataSheets);
			updater.ValidateAndUpdateDataSheet(dataSheet, !dataSheet.ManagedWorkbook.IsMaintenanceMode);
			PivotTableUpdater.UpdateDataSheetPivotTables(dataSheet);
		}

		/// <summary>
		/// Formats one block before it is written. index counts every entry of FieldColumns,
		/// including fields missing from the view, so each field keeps the column offset of its
		/// position in the range.
		/// </summary>
		void ApplyFormatting(ManagedDataSheet dataSheet, C<Range> targetRange, object[,] data)
		{
			var metaData = dataSheet.ManagedWorkbook.MetaData;
			var memberMetaData = dataSheet.MemberMetaData;
			int index = 0;
			foreach (var viewColumn in memberMetaData.FieldColumns)
			{
				AnalysisDataSourceFieldMetaData field;
				if (memberMetaData.View.Fields.TryGetValue(viewColumn.FieldId, out field))
				{
					try
					{
						ApplyFormattingOnField(targetRange, data, index, field, metaData);
					}
					catch (Exception exc)
					{
						// Wraps the error with the field's description and types so a failing
						// column can be found.
						var message = string.Format("Failed to format field '{0}' (datatype: {1}, control type: {2}).", field.Description, field.DataType, field.ControlType);
						throw new Exception(message, exc);
					}
				}
				index++;
			}
		}

		/// <summary>
		/// The data array is still column-major here, so columnIndex selects the first dimension,
		/// and GetColumnRange takes a one-based column, hence columnIndex + 1.
		/// </summary>
		void ApplyFormattingOnField(C<Range> targetRange, object[,] data, int columnIndex, AnalysisDataSourceFieldMetaData field, AnalysisMetaData metaData)
		{
			using (var disposables = new DisposableList())
			{
				var sheetRange = disposables.Set(targetRange.GetColumnRange(columnIndex + 1));
				if (field.DataType.IsNumericDataType())
				{
					if (field.ControlType == ProfitControlType.MaskMetAantalUnit)
					{
						// Profit converts hours and minutes (20 hours and 45 minutes) to 1245.
						if (metaData.UseHourMinuteTimespanFormat)
						{
							sheetRange.Com.NumberFormat = "@";
							// Values become text such as "20:45", and the "@" format keeps Excel
							// from reparsing them.
							ConvertColumnValues(data, columnIndex, GetTimeSpanDisplayValue, "c22fb870076b431fac0a84083ea30351");
						}
						else
						{
							sheetRange.Com.NumberFormat = "0.00";
							// Minutes become decimal hours. For example, 1245 minutes / 60 =
							// 20.75, shown with two decimals.
							ConvertColumnValues(data, columnIndex, (i) => (Convert.ToDouble(i) / 60), "77c79d5f7f1c469ab85fb35b857232a0");
						}
					}
					else
					{
						// Example: GroupDigits true and DecimalCount 2 give "#,##0.00", while
						// GroupDigits false and DecimalCount 0 give "0".
						var integerFormat = field.GroupDigits ? "#,##0" : "0";
						if (field.DecimalCount > 0)
						{
							sheetRange.Com.NumberFormat = integerFormat + "."+ new string('0', field.DecimalCount); // "#,##0.00" with 2 decimals.
						}
						else
						{
							sheetRange.Com.NumberFormat = integerFormat;
						}
					}
					sheetRange.Com.HorizontalAlignment = XlHAlign.xlHAlignRight;
				}
				else if (field.DataType.IsTextDataType())
				{
					// Text is truncated and right-trimmed before writing; the cast makes a
					// non-string value fail through ConvertColumnValues.
					ConvertColumnValues(data, columnIndex, (i) => ConvertTextValue((string)i), "d2d8230ae17c4301ae55f65db0a60ff3");
					sheetRange.Com.NumberFormat = "@";
					sheetRange.Com.HorizontalAlignment = XlHAlign.xlHAlignLeft;
				}
				else if (field.DataType == ProfitLannetixDataType.DateTime)
				{
					// Picks a date-only, time-only or full date-time format from the control type.
					switch (field.ControlType)
					{
						case ProfitControlType.DateTimeSpinner:
							sheetRange.Com.NumberFormat = "DD/MM/YYYY";
							break;
						case ProfitControlType.TimeSpinner:
							sheetRange.Com.NumberFormat = "HH:MM:SS";
							break;
						default:
							sheetRange.Com.NumberFormat = "DD/MM/YYYY HH:MM:SS";
							break;
					}
					sheetRange.Com.HorizontalAlignment = XlHAlign.xlHAlignRight;
				}
				else if (field.DataType == ProfitLannetixDataType.Image)
				{
					var imageText = SR.ImageValueText;
					// Each non-null image value is replaced by the same display text.
					ConvertColumnValues(data, columnIndex, (i) => imageText, "fef0f523cb3b46c69aa575b3adde5bea");
					sheetRange.Com.HorizontalAlignment = XlHAlign.xlHAlignLeft;
				}
				else if (field.DataType == ProfitLannetixDataType.Boolean)
				{
					sheetRange.Com.HorizontalAlignment = XlHAlign.xlHAlignCenter;
					// DBNull becomes "N", so an empty boolean shows the same text as false.
					ConvertColumnValues(data, columnIndex, GetBooleanDisplayValue, "5256016ee82245fea6cb5fcc507ef9e5", "N");
				}
				else
				{
					sheetRange.Com.HorizontalAlignment = XlHAlign.xlHAlignRight;
				}
			}
		}

		/// <summary>
		/// Builds at most three sort keys from the sheet's sort columns. Columns whose cell
		/// reference does not resolve are skipped, and each resolved range is disposed when sorting
		/// ends.
		/// </summary>
		static void ApplySorting(ProgressTask progressOrNull, ManagedDataSheet dataSheet, C<Range> dataRange)
		{
			var memberMetaData = dataSheet.MemberMetaData;
			using (var disposables = new DisposableList())
			{
				var sortFields = new List<Tuple<C<Range>, XlSortOrder>>();
				foreach (var sortColumn in memberMetaData.SortColumns)
				{
					C<Range> targetRange;
					if (sortColumn.CellReference.TryGetTargetRange(dataSheet.ManagedWorkbook, out targetRange))
					{
						sortFields.Add(Tuple.Create(disposables.Set(targetRange), sortColumn.Order == SortOrder.Ascending ? XlSortOrder.xlAscending : XlSortOrder.xlDescending));
					}
				}
				int sortFieldCount = sortFields.Count;
				// With no resolvable sort columns the range is left in its current order.
				if (sortFieldCount > 0)
				{
					if (progressOrNull != null)
					{
						progressOrNull.Secondary.Info.Text = SR.Sorting;
					}
					// Range.Sort takes at most three keys, so each count passes Type.Missing for
					// its unused keys and more than three keys throws. xlNo means no header row,
					// so the first row is sorted as data.
					switch (sortFieldCount)
					{
						case 3:
							dataRange.Com.Sort(
								sortFields[0].Item1.Com, sortFields[0].Item2,
								sortFields[1].Item1.Com, Type.Missing, sortFields[1].Item2,
								sortFields[2].Item1.Com, sortFields[2].Item2,
								XlYesNoGuess.xlNo, Type.Missing, Type.Missing, XlSortOrientation.xlSortColumns,
								XlSortMethod.xlPinYin, XlSortDataOption.xlSortNormal, XlSortDataOption.xlSortNormal, XlSortDataOption.xlSortNormal);
							break;
						case 2:
							dataRange.Com.Sort(
								sortFields[0].Item1.Com, sortFields[0].Item2,
								sortFields[1].Item1.Com, Type.Missing, sortFields[1].Item2,
								Type.Missing, XlSortOrder.xlAscending, XlYesNoGuess.xlNo, Type.Missing, Type.Missing, XlSortOrientation.xlSortColumns,
								XlSortMethod.xlPinYin, XlSortDataOption.xlSortNormal, XlSortDataOption.xlSortNormal, XlSortDataOption.xlSortNormal);
							break;
						case 1:
							dataRange.Com.Sort(
								sortFields[0].Item1.Com, sortFields[0].Item2,
								Type.Missing, Type.Missing, XlSortOrder.xlAscending,
								Type.Missing, XlSortOrder.xlAscending, XlYesNoGuess.xlNo, Type.Missing, Type.Missing, XlSortOrientation.xlSortColumns,
								XlSortMethod.xlPinYin, XlSortDataOption.xlSortNormal, XlSortDataOption.xlSortNormal, XlSortDataOption.xlSortNormal);
							break;
						default:
							throw new Exception("Invalid sort field count: " + sortFieldCount);
					}
				}
			}
		}

		/// <summary>
		/// Works on column-major data, with rows in the second dimension. Null entries are left as
		/// they are, and DBNull becomes nullValue. Any conversion error is rethrown with the value,
		/// its type and the id.
		/// </summary>
		void ConvertColumnValues(object[,] data, int columnIndex, Func<object, object> conversion, string id, object nullValue = null)
		{
			int rowCount = data.GetLength(1);
			for (int rowIndex = 0; rowIndex < rowCount; rowIndex++)
			{
				var oldValue = data[columnIndex, rowIndex];
				if (oldValue != null)
				{
					if (oldValue == DBNull.Value)
					{
						data[columnIndex, rowIndex] = nullValue;
						continue;
					}

					try
					{
						data[columnIndex, rowIndex] = conversion(oldValue);
					}
					catch (Exception exc)
					{
						var message = string.Format("Failed to convert value: '{0}' ({1}) in conversion '{2}'.", oldValue, oldValue.GetType(), id);
						throw new Exception(message, exc);
					}
				}
			}
		}

	    /// <summary>
	    /// Keeps at most the first 8192 characters, then removes trailing whitespace from what
	    /// remains.
	    /// </summary>
	    private static string ConvertTextValue(string value)
		{
			if (value.Length > 8192)
			{
				return value.Substring(0, 8192).TrimEnd();
			}
		    else
		    {
				return value.TrimEnd();
			}
		}

		/// <summary>
		/// An empty result becomes null. Otherwise a value whose first character is '0' maps to the
		/// first text and anything else to the second, so "0" gives "N" and "1" gives "J".
		/// </summary>
		string GetBooleanDisplayValue(object inputValue)
		{
			string stringValue;
			try
			{
				stringValue = Convert.ToString(inputValue);
			}
			catch
			{
				throw new Exception("Failed to convert to string: " + inputValue);
			}
			if (string.IsNullOrEmpty(stringValue))
			{
				return null;
			}
			if (_boolTexts == null)
			{
				_boolTexts = new[] { "N", "J" };
			}
			return (stringValue[0] == '0') ? _boolTexts[0] : _boolTexts[1];
		}

		static XlSortOrder GetExcelSortOrder(SortOrder sortOrder)
		{
			switch (sortOrder)
			{
				case SortOrder.Ascending:
					return XlSortOrder.xlAscending;
				case SortOrder.Descending:
					return XlSortOrder.xlDescending;
				default:
					throw new Exception("Unknown sort order: " + sortOrder);
			}
		}

		/// <summary>
		/// Splits a minute count into hours and two-digit minutes. For example, 1245 gives 1245 /
		/// 60 = 20 and 1245 % 60 = 45, so the result is "20:45".
		/// </summary>
		static string GetTimeSpanDisplayValue(object minutesValue)
		{
			int minutes;
			try
			{
				minutes = Convert.ToInt32(minutesValue);
			}
			catch
			{
				throw new Exception("Failed to convert to int: " + minutesValue);
			}
			return (minutes / 60) + ":" + (minutes % 60).ToString("00");
		}

		/// <summary>
		/// Swaps the two dimensions. Example: an array of 3 by 5 becomes 5 by 3, turning the
		/// column-major block into the row-major layout that Value2 expects.
		/// </summary>
		static object[,] GetTransposedData(object[,] data)
		{
			int rowCount = data.GetLength(0);
			int columnCount = data.GetLength(1);
			var result = new object[columnCount, rowCount];
			for (int i = 0; i < columnCount; i++)
			{
				for (int j = 0; j < rowCount; j++)
				{
					result[i, j] = data[j, i];
				}
			}
			return result;
		}

		/// <summary>
		/// Example: startRow 10 and rowCount 4 insert rows 10 to 13, and the existing rows shift
		/// down taking the format of the rows below.
		/// </summary>
		static void InsertEmptyRows(C<Worksheet> sheet, int startRow, int rowCount)
		{
			int endRow = (startRow + rowCount) - 1;
			using (var range = sheet.GetRowRange(startRow, endRow))
			{
				range.Com.Insert(XlInsertShiftDirection.xlShiftDown, XlInsertFormatOrigin.xlFormatFromRightOrBelow);
			}
		}

		/// <summary>
		/// Adds the sheet name to any error; a false result is passed through so callers can retry.
		/// </summary>
		bool Update(ProgressTask progress, ManagedDataSheet dataSheet)
		{
			try
			{
				return UpdateCore(progress, dataSheet);
			}
			catch (Exception exc)
			{
				var message = string.Format("Failed to update data sheet: '{0}'.", dataSheet.Name);
				throw new Exception(message, exc);
			}
		}

		/// <summary>
		/// Returns false when cancelled or when the reader reports invalid metadata; callers then
		/// retry or fail. It returns true once the data, sorting, fill-down and macro steps have
		/// all run.
		/// </summary>
		bool UpdateCore(ProgressTask progress, ManagedDataSheet dataSheet)
		{
			var secondaryProgress = progress.Secondary;
			using (secondaryProgress.CreateContext())
			using (var disposables = new DisposableList())
			{
				secondaryProgress.Info.Text = SR.Updating;

				var memberMetaData = dataSheet.MemberMetaData;

				var dataRange = disposables.Set(dataSheet.GetFieldDataRange());
				var sheet = dataSheet.NativeSheet;
				// Taken before any rows are inserted, so it marks the rightmost template column to
				// fill down later.
				int startUsedColumn = sheet.GetLastUsedColumn();
				int totalRowsInserted = 0;
				// Read again for each block because inserted rows push the template's last row
				// down.
				var lastDataRange = disposables.Set(dataRange.GetLastRowRange());
				int firstFieldColumnIndex = dataRange.Com.Column;
				int lastFieldColumnIndex = firstFieldColumnIndex + (dataRange.GetColumnCount() - 1);
				using (secondaryProgress.CreateContext())
				{
					secondaryProgress.Info.Text = SR.RetrievingData;
					secondaryProgress.Bar.IsUsingValue = true;

					{
						var view = memberMetaData.View;

						// Startup info is optional. Without it the member filter and handler data
						// stay empty strings and there is no unit id.
						var startupInfoOrNull = _managedWorkbook.StartupInfo;
						var startupModuleData = string.Empty;
						var srcSystemFilter = string.Empty;
						if (startupInfoOrNull != null)
						{
							startupInfoOrNull.TryGetMemberFilter(view.SystemId, view.ViewId, out srcSystemFilter);
							startupInfoOrNull.TryGetHandlerData(out startupModuleData);
						}

						MemberDataReader reader;
						// An in-memory view needs its data in the startup info, otherwise the
						// update fails.
						if (view.IsInMemoryView)
						{
							object[,] data;
							if (startupInfoOrNull == null || !startupInfoOrNull.TryGetInMemoryViewData(out data))
							{
								throw new Exception("No data available for in memory view!");
							}
							reader = new MemberDataReaderInMemoryView(view, data);
						}
						else
						{
							var unitId = startupInfoOrNull?.UnitId;
							reader = new MemberDataReaderClient(_managedWorkbook.Client, view, startupModuleData, srcSystemFilter, unitId);
						}
						using (reader)
						{
							if (progress.IsCancelled || reader.IsValidMetaData == false)
							{
								return false;
							}
							// Remove all data rows, except the first and the last one.
							if (dataRange.GetRowCount() > 2)
							{
								var deleteRange = disposables.Set(sheet.GetRowRange(dataRange.Com.Row + 1, dataRange.GetLastRow() - 1));
								deleteRange.Com.Delete(XlDeleteShiftDirection.xlShiftUp);
							}
							dataRange.Com.Clear();

							Debug.Assert(dataRange.GetRowCount() == 2);

							secondaryProgress.Bar.Reset(reader.TotalSize);

							secondaryProgress.Info.Text = SR.InsertingData;
							var enclosedReader = reader;
							// Moves the progress bar to the reader's position after each block is
							// read.
							reader.DataBlockRead += (s, a) => secondaryProgress.Bar.Value = enclosedReader.Position;
							object[,] data;
							int rowCount;
							// The first block overwrites the template's first row and inserts a row
							// for each further row, so the template's last row stays empty. Later
							// blocks go in above the last row, so that row stays at the end.
							// Example: a first block of 5 rows starts at the first data row and
							// inserts 4 rows above the last row.
							while ((rowCount = reader.ReadNextData(out data)) > 0)
							{
								int inRange_LastRow = lastDataRange.Com.Row;
								int numberOfRowsToInsert;
								int startRow_ofData;
								if (totalRowsInserted == 0)
								{
									startRow_ofData = dataRange.Com.Row;
									numberOfRowsToInsert = rowCount > 1 ? rowCount - 1 : 0;
								}
								else
								{
									startRow_ofData = inRange_LastRow;
									numberOfRowsToInsert = rowCount;
								}
								int endRow_ofData = startRow_ofData + rowCount - 1;

								if (numberOfRowsToInsert > 0)
								{
									InsertEmptyRows(sheet, inRange_LastRow, numberOfRowsToInsert);
								}

								var fieldRange = disposables.Set(sheet.GetRange(startRow_ofData, firstFieldColumnIndex, endRow_ofData, lastFieldColumnIndex));

								// Formatting and value conversion run before the transpose because
								// they index the data by column first.
								ApplyFormatting(dataSheet, fieldRange, data);
								data = GetTransposedData(data);
								// Writes the whole block to the sheet in one assignment.
								fieldRange.Com.Value2 = data;

								totalRowsInserted += rowCount;
							}
						}
						secondaryProgress.Info.Text = SR.ExecutingMacro;
					}
					if (progress.IsCancelled)
					{
						return false;
					}

					// Events are switched off for sorting, fill-down, clean-up and the macro, and
					// switched back on in finally only if they were on before.
					var enableEvents = _managedWorkbook.ManagedApp.NativeExcel.EnableEvents;
					try
					{
						if (enableEvents)
						{
							_managedWorkbook.ManagedApp.NativeExcel.EnableEvents = false;
						}

						using (secondaryProgress.CreateContext())
						{
							// Sorting runs only when at least two rows were written. The range
							// then drops its last row, which is left empty after the inserts.
							if (totalRowsInserted > 1) // 0 = nothing, 1 = only Labels (sorting on that doesn't work)
							{
								// Drops the empty trailing row so it is not sorted in among the
								// data.
								var remainingDataRange = disposables.Set(dataRange.GetAdjustedRange(0, 0, -1, 0)); // Exclude the last empty row
								ApplySorting(progress, dataSheet, remainingDataRange);
							}

							if (progress.IsCancelled)
							{
								return false;
							}

							int firstRow = dataRange.Com.Row;
							int lastRow = dataRange.GetLastRow();
							if (totalRowsInserted > 0)
							{
								// Formulas in the template's first row, to the left or right of
								// the field columns, are copied down to every data row.
								if ((firstFieldColumnIndex > 1) || (startUsedColumn > lastFieldColumnIndex))
								{
									secondaryProgress.Info.Text = SR.UpdatingCalculationFields;
									if (firstFieldColumnIndex > 1) // columns left of the fields
									{
										var range = disposables.Set(sheet.GetRange(firstRow, 1, lastRow, firstFieldColumnIndex - 1));
										range.Com.FillDown();
									}
									if (startUsedColumn > lastFieldColumnIndex) // columns right of the fields
									{
										var range = disposables.Set(sheet.GetRange(firstRow, lastFieldColumnIndex + 1, lastRow, startUsedColumn));
										range.Com.FillDown();
									}
								}
							}

							// With no rows the first template row keeps no leftover formatting.
							if (totalRowsInserted == 0)
							{
								// To clear the format.
								using (var clearRange = dataRange.GetRowRange(1))
								{
									clearRange.Com.Clear();
								}
							}
							// With two or more rows the empty trailing row is deleted. With
							// fewer than two it is only cleared, so the two-row template stays
							// intact for the next refresh.
							if (totalRowsInserted > 1)
							{
								// Remove the extra unused last empty row.
								using (var lastRowRange = sheet.GetRowRange(lastRow))
								{
									lastRowRange.Com.Delete(XlDeleteShiftDirection.xlShiftUp);
								}
							}
							else
							{
								using (var lastRowRange = sheet.GetRowRange(lastRow))
								{
									lastRowRange.Com.Clear();
								}
							}
						}
						// The sheet-level macro receives the sheet's name and runs while events
						// are still switched off.
						_managedWorkbook.TryExecuteMacro(AnalysisClientConstants.MacroNameAfterRefreshSheet, sheet.Com.Name);
					}
					finally
					{
						if (enableEvents)
						{
							_managedWorkbook.ManagedApp.NativeExcel.EnableEvents = true;
						}
					}
				}
			}
			return true;
		}

		/// <summary>
		/// Validates the sheet, then updates it. A failed update that was not cancelled is retried
		/// once through the same validation; a second failure raises a message naming the sheet and
		/// its view.
		/// </summary>
		void ValidateAndUpdateDataSheet(ManagedDataSheet dataSheet, bool allowRetry)
		{
			if (_progress.IsCancelled)
			{
				return;
			}
			AnalysisMetaDataValidator.Validate(_progress, dataSheet, _recreateDataSheets);
			using (_progress.CreateContext())
			{
				_progress.Info.Text = (_recreateDataSheets ? SR.RecreatingDataSheet : SR.UpdatingDataSheet) + dataSheet.Name;
				if (!Update(_progress, dataSheet))
				{
					if (_progress.IsCancelled)
					{
						return;
					}
					if (allowRetry)
					{
						ValidateAndUpdateDataSheet(dataSheet, allowRetry: false);
					}
					else
					{
						throw new MessageException(SR.SheetUpdateFailedByMetaDataMismatch(dataSheet.Name, dataSheet.MemberMetaData.View.Description));
					}
				}
			}
		}

		/// <summary>
		/// Validates the whole workbook and updates each data sheet in turn, advancing the primary
		/// bar per sheet. A retry restarts the whole workbook pass with retry disabled and stops
		/// this loop.
		/// </summary>
		void ValidateAndUpdateWorkbook(bool allowRetry)
		{
			AnalysisMetaDataValidator.Validate(_progress, _managedWorkbook, _recreateDataSheets);
			if (_progress.IsCancelled)
			{
				return;
			}
			using (_progress.CreateContext())
			{
				_progress.Info.Text = _recreateDataSheets ? SR.RecreatingAllDataSheets : SR.UpdatingAllDataSheets;
				_progress.Primary.Bar.Reset(_managedWorkbook.DataSheets.Count);
				foreach (var dataSheet in _managedWorkbook.DataSheets)
				{
					_progress.SetSheetName(dataSheet.Name);
					if (!Update(_progress, dataSheet))
					{
						if (_progress.IsCancelled)
						{
							break;
						}
						if (allowRetry)
						{
							ValidateAndUpdateWorkbook(allowRetry: false);
							break;
						}
						else
						{
							throw new MessageException(SR.SheetUpdateFailedByMetaDataMismatch(dataSheet.Name, dataSheet.MemberMetaData.View.Description));
						}
					}
					_progress.Primary.Bar.Value++;
				}
				// Runs even after a cancel or a retry, once the loop ends.
				_progress.Primary.Info.Text = SR.ExecutingMacro;
				_managedWorkbook.TryExecuteMacro(AnalysisClientConstants.MacroNameAfterRefreshAll);
			}
		}
	}
}
