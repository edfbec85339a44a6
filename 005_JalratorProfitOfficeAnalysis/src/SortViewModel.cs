/*
 * Backs a sort dialog for a data sheet. For each of SortFieldCount slots it builds a field view
 * and an ascending/descending view, and preselects both from the sheet's stored sort columns. A
 * change handler lets each field occupy only one slot: when a field is picked, any other slot
 * holding it is reset to the None entry at position 0. ApplyChanges rebuilds the stored sort
 * columns from the current selections and writes the metadata back through the workbook.
 */
using System;
using System.Linq;
using System.Windows.Data;
using Jalrator.Profit.Office.Client;

namespace Jalrator.Profit.Office.Analysis
{
    internal class SortViewModel : ViewModelBase, IDisposable
    {
        internal SortViewModel(ManagedDataSheet dataSheet)
        {
            _dataSheet = dataSheet;

            var sortDirections = new UISortDirection[]
                {
                    new UISortDirection(SortOrder.Ascending),
                    new UISortDirection(SortOrder.Descending)
                };

            _fieldViews = new ListCollectionView[AnalysisMemberMetaData.SortFieldCount];
            _sortDirectionViews = new ListCollectionView[AnalysisMemberMetaData.SortFieldCount];

            // The None entry sits at index 0, and position 0 means no field in every slot;
            // BuildFieldList adds the real fields after it.
            _uiFields = new DisposableList<UIField> { new UIField(SR.None) };

            DisposableList<SortColumn, string> sortColumns = null;

            if (_dataSheet != null)
            {
                UIFieldListBuilder.BuildFieldList(_dataSheet, _uiFields);
                sortColumns = _dataSheet.MemberMetaData.SortColumns;
            }

            for (int index = 0; index < AnalysisMemberMetaData.SortFieldCount; index++)
            {
                // Every field view wraps the same _uiFields list but keeps its own current
                // position, so equal positions in two slots mean the same field.
                _fieldViews[index] = new ListCollectionView(_uiFields);
                _sortDirectionViews[index] = new ListCollectionView(sortDirections);

                // default selection Field[?], SortDirection = Ascending
                int fieldIndex = 0;
                int directionIndex = 0;

                if (_dataSheet != null && sortColumns != null)
                {
                    // if sortColumne is defined, select it. Otherwise select default
                    if (index < sortColumns.Count)
                    {
                        var sortColumn = sortColumns[index];
                        var fieldId = sortColumn.FieldId;

                        int foundFieldIndex = _uiFields.FindIndex(i => string.Compare(i.FieldId, fieldId, StringComparison.OrdinalIgnoreCase) == 0);

                        // Requiring more than 0 rejects both a missing id (-1) and the None entry,
                        // so a stored field id that is no longer in the list falls back to None.
                        if (foundFieldIndex > 0)
                        {
                            fieldIndex = foundFieldIndex;
                        }

                        if (sortColumn.Order == SortOrder.Descending)
                        {
                            // Index 1 is the Descending entry in sortDirections.
                            directionIndex = 1;
                        }
                    }
                }

                _fieldViews[index].MoveCurrentToPosition(fieldIndex);
                _sortDirectionViews[index].MoveCurrentToPosition(directionIndex);
            }

            //## CHANGEHANDLERS
            for (int index = 0; index < AnalysisMemberMetaData.SortFieldCount; index++)
            {
                // This runs before the handlers are attached, so duplicates loaded from stored
                // columns are cleared quietly. For example, if slots 0 and 1 both load position 3,
                // validating slot 0 resets slot 1 to None, and slot 1 then returns early at
                // position 0.
                ValidateSelectField(_fieldViews[index]);
                _fieldViews[index].CurrentChanged += FieldsView_CurrentChanged;
            }
        }

        public void ApplyChanges()
        {
            // The list is rebuilt from scratch, and slots without a field are skipped, so it can
            // end up shorter than SortFieldCount.
            _dataSheet.MemberMetaData.SortColumns.Clear();

            for (int index = 0; index < AnalysisMemberMetaData.SortFieldCount; index++)
            {
                // add only if there is a field selected
                var uiField = (UIField)_fieldViews[index].CurrentItem;

                if (uiField.FieldRange != null)
                {
                    var sortColumn = new SortColumn();

                    sortColumn.FieldId = uiField.FieldId;

                    using (var disposables = new DisposableList())
                    {
                        // The target is the range at offset (1, 0) from the field range. That
                        // temporary range is registered in the DisposableList and disposed when
                        // the using block ends.
                        sortColumn.CellReference.SetTargetRange(disposables.Set(uiField.FieldRange.GetOffset(1, 0)));
                    }

                    sortColumn.Order = ((UISortDirection)_sortDirectionViews[index].CurrentItem).SortOrder;

                    _dataSheet.MemberMetaData.SortColumns.Add(sortColumn);
                }
            }

            // The metadata is written once, after all slots have been collected.
            _dataSheet.ManagedWorkbook.WriteMetaData(AdminDataSerializationType.MetaData);
        }

        //## DATA BINDINGS
        public System.ComponentModel.ICollectionView Fields1View { get { return _fieldViews[0]; } }
        /// <summary>
        /// Together with Fields1View, these bindings index slots 0 to 2, so they need
        /// SortFieldCount to be at least 3.
        /// </summary>
        public System.ComponentModel.ICollectionView Fields2View { get { return _fieldViews[1]; } }
        public System.ComponentModel.ICollectionView Fields3View { get { return _fieldViews[2]; } }

        public System.ComponentModel.ICollectionView SortDirection1View { get { return _sortDirectionViews[0]; } }
        public System.ComponentModel.ICollectionView SortDirection2View { get { return _sortDirectionViews[1]; } }
        public System.ComponentModel.ICollectionView SortDirection3View { get { return _sortDirectionViews[2]; } }

        //## CHANGEHANDLERS
        private void FieldsView_CurrentChanged(object sender, EventArgs e)
        {
            ValidateSelectField((ListCollectionView)sender);
        }

        /// <summary>
        /// Position 0 (None) may repeat in any number of slots. For any other position, every other
        /// slot at the same position is moved to 0. That move raises CurrentChanged on the reset
        /// view, which stops at the early return.
        /// </summary>
        private void ValidateSelectField(ListCollectionView view)
        {
            var current = view.CurrentPosition;

            if (current == 0) return;

            for (int index = 0; index < AnalysisMemberMetaData.SortFieldCount; index++)
            {
                if (view != _fieldViews[index] && _fieldViews[index].CurrentPosition == current)
                {
                    _fieldViews[index].MoveCurrentToPosition(0);
                }
            }
        }

        //## MEMBERS
        private ManagedDataSheet _dataSheet;

        private DisposableList<UIField> _uiFields;
        private ListCollectionView[] _fieldViews;
        private ListCollectionView[] _sortDirectionViews;

        #region IDisposable

        private DisposableTrackerLocal _tracker = new DisposableTrackerLocal();

        ~SortViewModel()
        {
            Dispose(false);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Cleanup happens only on an explicit Dispose; the finalizer path passes false and
        /// releases nothing.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                Disposer.Dispose(ref _uiFields);
                Disposer.Dispose(ref _tracker);
            }
        }

        #endregion
    }
}
