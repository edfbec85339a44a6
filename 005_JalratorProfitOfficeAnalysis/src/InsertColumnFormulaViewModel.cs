using System;
using System.Collections;
using System.Windows.Data;
using Jalrator.Profit.Office.Client;

namespace Jalrator.Profit.Office.Analysis
{
    /// <summary>
    /// Base of the dialogs that insert a calculation column on the active data sheet: the user
    /// picks an item (a category or a predefined formula), the column it is based on and the
    /// header text; Apply writes the item's formula with '#' replaced by that column's cell.
    /// </summary>
    internal abstract class InsertColumnFormulaViewModel : ViewModelBase, IDisposable
    {
        private ManagedWorkbook _workbook;
        private ManagedDataSheet _dataSheet;
        private ListCollectionView _items;
        private ListCollectionView _columns;
        private DisposableList<UIField> _uiFields;
        private ViewModelProperty<string> _description;

        protected InsertColumnFormulaViewModel(ManagedWorkbook workbook, IList items)
        {
            _workbook = workbook;
            _dataSheet = workbook.ActiveManagedDataSheet;

            _items = new ListCollectionView(items);
            _items.MoveCurrentToFirst();

            _uiFields = _dataSheet != null ? UIFieldListBuilder.CreateColumnList(_dataSheet) : new DisposableList<UIField>();
            _columns = new ListCollectionView(_uiFields);
            _columns.MoveCurrentToFirst();

            _description = CreateProperty(() => Description, SR.Description);
            _description.SetInitialValue(SR.NewColumnDescription);
        }

        public void Dispose()
        {
            Disposer.Dispose(ref _uiFields);
        }

        public override void Apply()
        {
            Validate();

            var item = (IColumnFormulaItem)_items.CurrentItem;
            var column = (UIField)_columns.CurrentItem;

            string sourceAddress;
            using (var sourceCell = column.FieldRange.GetOffset(1, 0))
            {
                sourceAddress = sourceCell.Com.get_Address(false, false);
            }

            _dataSheet.AddCalculationFormula(Description, item.Formula.Replace("#", sourceAddress));
        }

        /// <summary>
        /// The columns of the active data sheet (fields and calculation columns).
        /// </summary>
        public ListCollectionView Columns
        {
            get { return _columns; }
        }

        public string Description
        {
            get { return _description.Value; }
            set { _description.Value = value; }
        }

        public abstract string InfoText { get; }

        public ListCollectionView Items
        {
            get { return _items; }
        }

        public abstract string ItemSelectionText { get; }

        public abstract string Title { get; }

        protected override void Validate(ViewModelValidationResult result)
        {
            if (_dataSheet == null)
            {
                result.AddError(SR.MissingDataSheet);
            }

            base.Validate(result);
        }
    }
}
