/*
 * Holds the display and typing details of one analysis data-source field: its id, description,
 * column header, data type, control type, whether digits are grouped and how many decimals to
 * show. Every value comes in through the constructor. DecimalCount and GroupDigits have no setter,
 * so they stay fixed after construction, while the other values can be changed.
 */
using Jalrator.Profit.Office;

namespace Jalrator.Profit.Office.Analysis
{
    internal class AnalysisDataSourceFieldMetaData
    {
        private string _id;
        private string _description;
        private string _columnHeader;
        private bool _groupDigits;
        private int _decimalCount;

        private ProfitLannetixDataType _dataType;
        private ProfitControlType _controlType;

        /// <summary>
        /// Arguments are stored exactly as given, with no null or range checks, so a null id or a
        /// negative decimalCount is kept as it is.
        /// </summary>
        public AnalysisDataSourceFieldMetaData(string id, string description, string columnHeader, ProfitLannetixDataType dataType, ProfitControlType controlType, bool groupDigits, int decimalCount)
        {
            _id = id;
            _description = description;
            _columnHeader = columnHeader;
            _dataType = dataType;
            _controlType = controlType;
            _groupDigits = groupDigits;
            _decimalCount = decimalCount;
        }

        public string ColumnHeader
        {
            get { return _columnHeader; }
            set { _columnHeader = value; }
        }

        public ProfitControlType ControlType
        {
            get { return _controlType; }
            set { _controlType = value; }

        }

        public ProfitLannetixDataType DataType
        {
            get { return _dataType; }
            set { _dataType = value; }
        }

        public int DecimalCount
        {
            get { return _decimalCount; }
        }

        public string Description
        {
            get { return _description; }
            set { _description = value; }
        }

        public bool GroupDigits
        {
            get { return _groupDigits; }
        }

        /// <summary>
        /// AnalysisMemberViewMetaData keys its field dictionary on this value and compares it
        /// without regard to case.
        /// </summary>
        public string Id
        {
            get { return _id; }
            set { _id = value; }
        }
    }
}
