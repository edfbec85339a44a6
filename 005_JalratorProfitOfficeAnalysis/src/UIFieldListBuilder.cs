using System;
using System.Collections.Generic;
using Jalrator.Profit.Office.Client;
using Microsoft.Office.Interop.Excel;

namespace Jalrator.Profit.Office.Analysis
{
    /// <summary>
    /// Builds list of <see cref="UIField"/> to show.
    /// </summary>
    internal static class UIFieldListBuilder
    {
        /// <summary>
        /// Builds a list of <see cref="UIField"/> instances for every UI column based on the <see cref="ManagedDataSheet"/>.
        /// </summary>
        /// <param name="dataSheet">The managed data sheet data is taken from.</param>
        /// <param name="fields">List where we want these <see cref="UIField"/> instances to be added to.</param>
        public static void BuildColumnList(ManagedDataSheet dataSheet, IList<UIField> fields)
        {
            using (DisposableList disposables = new DisposableList())
            {
                var columns = disposables.Set(CreateFieldList(dataSheet));

                var fieldPerColumn = new Dictionary<int, UIField>();
                // Keyed by sheet column number; two fields on the same column make Add throw, so
                // each column may hold at most one field.
                columns.Iterate(i => fieldPerColumn.Add(i.FieldRange.Com.Column, i));

                var headerRange = disposables.Set(dataSheet.GetFullHeaderRange());
                var headerValues = headerRange.GetValueArray();
                int minRow = headerRange.Com.Row;
                int minColumn = headerRange.Com.Column;
                int cols = headerValues.GetLength(1);
                for (int col = 0; col < cols; col++)
                {
                    int targetColumn = minColumn + col;

                    UIField uiField;
                    C<Range> uiFieldLabel;
                    string fieldId, description;
                    if (fieldPerColumn.TryGetValue(targetColumn, out uiField))
                    {
                        fieldId = uiField.FieldId;
                        description = uiField.Description;
                        // The field list is disposed when the using block ends, so the range is
                        // wrapped again to give the new UIField its own owner.
                        uiFieldLabel = uiField.FieldRange.WrapAsOwner();
                    }
                    else
                    {
                        fieldId = null;
                        // Index 1 holds the first header row, since the value array is one-based;
                        // a header that is not a string shows as "(?)".
                        description = headerValues[1, 1 + col] as string ?? "(?)";
                        uiFieldLabel = dataSheet.NativeSheet.GetRange(minRow, targetColumn);
                    }

                    // A new UIField is created on every path so each entry in the caller's list
                    // owns its label range independently of the disposed field list.
                    uiField = new UIField(description, fieldId, uiFieldLabel);
                    fields.Add(uiField);
                }
            }
        }

        /// <summary>
        /// Builds a list of <see cref="UIField"/> instances for every field in the analysis based on the <see cref="ManagedDataSheet"/>.
        /// </summary>
        /// <param name="dataSheet">The managed data sheet data is taken from.</param>
        /// <param name="fields">List where we want these <see cref="UIField"/> instances to be added to.</param>
        public static void BuildFieldList(ManagedDataSheet dataSheet, IList<UIField> fields)
        {
            var memberMetaData = dataSheet.MemberMetaData;
            var managedWorkbook = dataSheet.ManagedWorkbook;

            foreach (var fieldMetaData in memberMetaData.View.Fields.Values)
            {
                FieldColumn fieldColumn;
                C<Range> fieldCell;
                if (memberMetaData.FieldColumns.TryGetItem(fieldMetaData.Id, out fieldColumn) &&
                    fieldColumn.FieldCellReference.TryGetTargetRange(managedWorkbook, out fieldCell))
                {
                    // This range is used only to read the text; the UIField receives a range from
                    // a second GetTargetRange call, which it owns.
                    using (fieldCell)
                    {
                        var uiAreaValue = (string)fieldCell.Com.Text;
                        // When the visible cell text differs from the metadata description, both
                        // are shown, e.g. "Revenue (Net revenue)".
                        var uiAreaDescription = uiAreaValue != fieldMetaData.Description ?
                            uiAreaValue + " (" + fieldMetaData.Description + ")" :
                            uiAreaValue;

                        fields.Add(new UIField(uiAreaDescription, fieldMetaData.Id, fieldColumn.FieldCellReference.GetTargetRange(managedWorkbook)));
                    }
                }
            }
        }

        public static DisposableList<UIField> CreateColumnList(ManagedDataSheet dataSheet)
        {
            var result = new DisposableList<UIField>();

            BuildColumnList(dataSheet, result);

            return result;
        }

        public static DisposableList<UIField> CreateFieldList(ManagedDataSheet dataSheet)
        {
            var result = new DisposableList<UIField>();

            BuildFieldList(dataSheet, result);

            return result;
        }
    }
}
