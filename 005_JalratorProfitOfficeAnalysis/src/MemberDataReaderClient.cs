/*
 * Reads an analysis member's data from the service in chunks and turns each chunk into a cell
 * grid. The constructor asks the service to prepare the data for one view, which yields a chunk
 * id, a total size and per-call block sizes; each ReadNextData call then fetches the next block's
 * bytes in pieces, advancing the inherited Position, and decodes them. Dispose tells the service
 * to drop the chunk only when reading stopped before the end.
 */
namespace Jalrator.Profit.Office.Analysis {
    using Jalrator.AnalysisServiceReference;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Linq;
    using System;
    using System.Collections.Generic;
    using System.Text;

    internal class MemberDataReaderClient : MemberDataReader {
        /// <summary>
        /// Index into BlockSizes for the next ReadNextData call; advanced only after a block has
        /// been decoded and checked.
        /// </summary>
        int _nextBlockIndex;

        MemberDataInfo _memberDataInfo;
        AnalysisMemberViewMetaData _viewMetaData;
        Client.AnalysisClient _client;

        public MemberDataReaderClient(Client.AnalysisClient client, AnalysisMemberViewMetaData viewMetaData, string handlerData, string filterData, string unitId) {
            _client = client;
            _viewMetaData = viewMetaData;

            // If preparing fails, the reader disposes itself before rethrowing; with
            // _memberDataInfo still null, Dispose sends no clear request.
            try {
                _memberDataInfo = _client.PrepareReadMemberData(viewMetaData.SystemId, viewMetaData.ViewId, viewMetaData.MetaDataHash, handlerData, filterData, unitId);
            } catch {
                Dispose();
                throw;
            }
        }

        protected override void Dispose(bool disposing) {
            base.Dispose(disposing);
            if (disposing) {
                // remove chunk
                if (_memberDataInfo != null && _client != null && Position < _memberDataInfo.TotalSize) {
                    _client.ClearMemberData(_memberDataInfo.ChunkId);
                }
                _memberDataInfo = null;
                _client = null;
            }
        }

        public override int ReadNextData(out object[,] result) {
            // Once Position reaches TotalSize every block has been read, so further calls return 0
            // rows and a null grid.
            if (Position >= _memberDataInfo.TotalSize) {
                result = null;
                return 0;
            } else {
                var list = new List<byte[]>();
                var chunkSize = _memberDataInfo.BlockSizes[_nextBlockIndex];

                // read all blocks
                long remaining = chunkSize;
                // The service may return fewer bytes than requested, so reads repeat until the
                // block's size is consumed; a false from OnDataBlockRead stops the read with 0
                // rows, after Position has already moved past the bytes read.
                while (remaining > 0) {
                    MemberDataBlock block = _client.ReadMemberData(_memberDataInfo.ChunkId, Position, remaining);
                    int dataLength = block.Data.Length;
                    remaining -= dataLength;
                    Position += dataLength;
                    if (!OnDataBlockRead()) {
                        result = null;
                        return 0;
                    }
                    list.Add(block.Data);
                }

                // combine blocks
                var data = new byte[chunkSize];
                int offset = 0;
                foreach (var block in list) {
                    int length = block.Length;
                    Array.Copy(block, 0, data, offset, length);
                    offset += length;
                }
                MemberDataRowSet rows;
                // First tries the block as UTF-8 JSON holding an array of columns, turned into a
                // [row, column] grid with JSON objects blanked to null; any failure, including an
                // empty outer array, falls back to FromChunkData on the raw bytes. For example two
                // columns of three values give a 3 by 2 grid.
                try {
                    var text = Encoding.UTF8.GetString(data);
                    var jsonData = JsonConvert.DeserializeObject<object[][]>(text);
                    var columnCount = jsonData.Length;
                    var rowCount = jsonData[0].Length;
                    var sheetData = new object[rowCount, columnCount];
                    for (int col = 0; col < columnCount; col++) {
                        var column = jsonData[col];
                        for (int row = 0; row < rowCount; row++) {
                            if (column[row] is JObject) {
                                sheetData[row, col] = null;
                            } else {
                                sheetData[row, col] = column[row];
                            }
                        }
                    }
                    rows = MemberDataRowSet.FromRowSetData(sheetData);
                } catch {
                    rows = MemberDataRowSet.FromChunkData(data);
                }

                // A column count that differs from the view's field count throws instead of
                // returning misaligned data.
                if (rows.ColumnCount != _viewMetaData.Fields.Count) {
                    throw new Exception(string.Format("Record contains {0} fields while {1} were expected from view {2}-{3}", rows.ColumnCount, _viewMetaData.Fields.Count, _viewMetaData.SystemId, _viewMetaData.ViewId));
                }

                // return result as [column, row], the layout DataSheetUpdater reads
                var rowSetData = (object[,])rows.RowSetData;
                result = new object[rows.ColumnCount, rows.RowCount];
                for (int col = 0; col < rows.ColumnCount; col++) {
                    for (int row = 0; row < rows.RowCount; row++) {
                        result[col, row] = rowSetData[row, col];
                    }
                }
                _nextBlockIndex++;
                return rows.RowCount;
            }
        }

        public override bool IsValidMetaData {
            get { return _memberDataInfo.IsValidMetaData; }
        }

        public override long TotalSize {
            get { return _memberDataInfo.TotalSize; }
        }

    }
}
