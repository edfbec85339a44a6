/*
 * Serves an in-memory array, indexed [field, record], as a reader that hands out successive chunks
 * of at most OfficeConstants.MaxChunkRecordCount records. Position holds the index of the next
 * record to copy. Each chunk raises the data-block event, and a handler can cancel the read.
 */
namespace Jalrator.Profit.Office.Analysis
{
    using System;

    class MemberDataReaderInMemoryView : MemberDataReader
    {
        readonly int _fieldCount;
        readonly int _recordCount;
        readonly object[,] _data;

        public MemberDataReaderInMemoryView(AnalysisMemberViewMetaData viewMetaData, object[,] data)
        {
            _data = data;
            // Dimension 0 is the field count and must equal the view metadata's field count, or
            // construction throws.
            _fieldCount = data.GetLength(0);
            if (_fieldCount != viewMetaData.Fields.Count)
            {
                throw new Exception(string.Format("Field count mismatch between view metadata ({0}) and actual data ({1}).", viewMetaData.Fields.Count, _fieldCount));
            }
            _recordCount = data.GetLength(1);
        }

        public override int ReadNextData(out object[,] result)
        {
            var recordsLeft = _recordCount - Position;
            if (recordsLeft <= 0)
            {
                result = null;
                return 0;
            }

            // For 2500 records and a chunk maximum of 1000, calls return 1000, 1000 and 500, then
            // 0 with a null result.
            var chunkRecordCount = (int)Math.Min(recordsLeft, OfficeConstants.MaxChunkRecordCount);

            result = new object[_fieldCount, chunkRecordCount];

            var srcRecordIndex = this.Position;
            for (var tgtRecordIndex = 0; tgtRecordIndex < chunkRecordCount; tgtRecordIndex++)
            {
                for (var fieldIndex = 0; fieldIndex < _fieldCount; fieldIndex++)
                {
                    result[fieldIndex, tgtRecordIndex] = _data[fieldIndex, srcRecordIndex];
                }
                srcRecordIndex++;
            }

            this.Position = srcRecordIndex;
            // Position has already moved past this chunk, so a cancelled chunk is skipped; the
            // caller gets 0 and null, just as at the end of the data.
            if (! OnDataBlockRead()) { result = null; return 0; }
            
            return chunkRecordCount;
        }

        public override bool IsValidMetaData
        {
            // Always true; the constructor has already checked the field count against the
            // metadata.
            get { return true; }
        }

        public override long TotalSize
        {
            get { return _recordCount; }
        }
    }
}
