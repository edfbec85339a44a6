/*
 * Holds the workbook-side metadata of one analysis member: its id, custom flag, view metadata, the
 * range references for its first header cell and data range, and its field and sort column lists.
 * Instances are built empty or from a service DTO, and the owned lists and range references are
 * released together in Dispose.
 */
namespace Jalrator.Profit.Office.Analysis {
    using Jalrator.AnalysisServiceReference;
    using Jalrator.Profit.Office;
    using Jalrator.Profit.Office.Client;

    internal class AnalysisMemberMetaData : DisposableTracker {
        public static readonly int SortFieldCount = 3;

        string _memberId;
        bool _isCustom;
        RangeReference _firstHeaderCellReference;
        RangeReference _dataRangeReference;
        AnalysisMemberViewMetaData _view;
        /// <summary>
        /// Keyed by FieldId, with keys compared through EqualsAnyCase; the sort column list below
        /// is keyed the same way.
        /// </summary>
        DisposableList<FieldColumn, string> _fieldColumns = new DisposableList<FieldColumn, string>(
            i => i.FieldId, (a, b) => a.EqualsAnyCase(b));
        DisposableList<SortColumn, string> _sortColumns = new DisposableList<SortColumn, string>(
            i => i.FieldId, (a, b) => a.EqualsAnyCase(b));

        public AnalysisMemberMetaData() {
            _firstHeaderCellReference = new RangeReference();
            _dataRangeReference = new RangeReference();
        }

        /// <summary>
        /// Chains to the default constructor so both range references exist before the DTO values
        /// are copied; the view metadata is built fresh from dto.View.
        /// </summary>
        public AnalysisMemberMetaData(AnalysisMemberMetaDataDto dto) : this() {
            _memberId = dto.MemberId;
            _isCustom = dto.IsCustom;
            _view = new AnalysisMemberViewMetaData(dto.View);
        }

        /// <summary>
        /// Base disposal runs first; the owned lists and range references are released only on
        /// explicit disposal, not on the finalizer path.
        /// </summary>
        protected override void Dispose(bool disposing) {
            base.Dispose(disposing);
            if (disposing) {
                Disposer.Dispose(ref _fieldColumns);
                Disposer.Dispose(ref _sortColumns);
                Disposer.Dispose(ref _firstHeaderCellReference);
                Disposer.Dispose(ref _dataRangeReference);
            }
        }

        public RangeReference DataRangeReference => _dataRangeReference;

        public DisposableList<FieldColumn, string> FieldColumns => _fieldColumns;

        public RangeReference FirstHeaderCellReference => _firstHeaderCellReference;

        public bool IsCustom {
            get { return _isCustom; }
            set { _isCustom = value; }
        }

        public string MemberId {
            get { return _memberId; }
            set { _memberId = value; }
        }

        public DisposableList<SortColumn, string> SortColumns => _sortColumns;

        public AnalysisMemberViewMetaData View {
            get { return _view; }
            set { _view = value; }
        }
    }
}
