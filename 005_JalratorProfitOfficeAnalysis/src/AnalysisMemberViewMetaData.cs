/*
 * Builds the metadata for one analysis member view from the service's DTO. The constructor copies
 * the system id, view id, description and in-memory flag, and hashes the whole DTO. It then turns
 * each DTO field into an AnalysisDataSourceFieldMetaData and stores it in a dictionary keyed by
 * field id.
 */
using System;
using Jalrator.Profit.Office;

namespace Jalrator.Profit.Office.Analysis
{
    internal class AnalysisMemberViewMetaData
    {
        private string _systemId;
        private string _viewId;
        private string _description;
        private bool _isInMemoryView;
        private byte[] _metaDataHash;

        /// <summary>
        /// Field ids are compared with OrdinalIgnoreCase, so "Amount" and "AMOUNT" name the same
        /// field.
        /// </summary>
        private KeyedDictionary<string, AnalysisDataSourceFieldMetaData> _fields = new KeyedDictionary<string, AnalysisDataSourceFieldMetaData>(i => i.Id, StringComparer.OrdinalIgnoreCase);

        public AnalysisMemberViewMetaData(Jalrator.AnalysisServiceReference.AnalysisMemberViewMetaDataDto dto)
        {
            _systemId = dto.SystemId;
            _viewId = dto.ViewId;
            _description = dto.Description;

            // The hash is taken once from the DTO, so later changes to Description, SystemId or
            // ViewId through their setters leave MetaDataHash unchanged.
            _metaDataHash = Jalrator.Profit.Office.ObjectHashBuilder.GetHash(dto);
            _isInMemoryView = dto.IsInMemoryView;

            foreach (var field in dto.Fields)
            {
                // The casts take the service values as they are, relying on the service numbering
                // matching ProfitLannetixDataType and ProfitControlType.
                _fields.Add(new AnalysisDataSourceFieldMetaData(field.Id, field.Description, field.ColumnHeader, (ProfitLannetixDataType)field.DataType, (ProfitControlType)field.ControlType, field.GroupDigits, field.DecimalCount));
            }
        }

        public string Description
        {
            get { return _description; }
            set { _description = value; }
        }

        /// <summary>
        /// Returns the live dictionary rather than a copy, so a caller that adds or removes entries
        /// changes this view's set of fields.
        /// </summary>
        public KeyedDictionary<string, AnalysisDataSourceFieldMetaData> Fields
        {
            get { return _fields; }
        }


        public bool IsInMemoryView
        {
            get { return _isInMemoryView; }
        }

        public byte[] MetaDataHash
        {
            get { return _metaDataHash; }
        }

        public string SystemId
        {
            get { return _systemId; }
            set { _systemId = value; }
        }

        public string ViewId
        {
            get { return _viewId; }
            set { _viewId = value; }
        }
    }
}
