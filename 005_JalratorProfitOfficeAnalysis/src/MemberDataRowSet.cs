/*
 * Holds a two-dimensional block of cell values, either taken as is from an existing array or
 * decoded from a binary chunk. FromChunkData reads the two dimensions, then reads every cell in
 * row-major order through ReadValue, which picks the reader call from a leading type code. The row
 * and column counts come from the array's dimensions, and RowSetData returns that same array.
 */
using System;
using System.IO;

namespace Jalrator.Profit.Office.Analysis
{
    /// <summary>
    /// One block of member data as rows by fields ([row, column]).
    /// </summary>
    internal class MemberDataRowSet
    {
        private object[,] _rows;

        private MemberDataRowSet(object[,] rows)
        {
            _rows = rows;
        }

        public static MemberDataRowSet FromRowSetData(object[,] rows)
        {
            return new MemberDataRowSet(rows);
        }

        /// <summary>
        /// Binary block: Int32 row count, Int32 column count, then the cells row by row, each a
        /// TypeCode byte followed by the value (Empty and DBNull have none and give null).
        /// </summary>
        public static MemberDataRowSet FromChunkData(byte[] data)
        {
            using (var reader = new BinaryReader(new MemoryStream(data)))
            {
                int rowCount = reader.ReadInt32();
                int columnCount = reader.ReadInt32();
                // For example, a header of 2 and 3 gives a 2 by 3 array filled with 6 values, row
                // 0 first. A negative count makes the allocation throw.
                var rows = new object[rowCount, columnCount];
                for (int row = 0; row < rowCount; row++)
                {
                    for (int column = 0; column < columnCount; column++)
                    {
                        rows[row, column] = ReadValue(reader);
                    }
                }
                return new MemberDataRowSet(rows);
            }
        }

        public int ColumnCount
        {
            get { return _rows.GetLength(1); }
        }

        public int RowCount
        {
            get { return _rows.GetLength(0); }
        }

        public object RowSetData
        {
            get { return _rows; }
        }

        private static object ReadValue(BinaryReader reader)
        {
            // The byte is cast to TypeCode with no range check, so an unknown code reaches the
            // default case.
            var typeCode = (TypeCode)reader.ReadByte();
            switch (typeCode)
            {
                case TypeCode.Empty:
                case TypeCode.DBNull:
                    return null;
                case TypeCode.Boolean:
                    return reader.ReadBoolean();
                case TypeCode.Int32:
                    return reader.ReadInt32();
                case TypeCode.Int64:
                    return reader.ReadInt64();
                case TypeCode.Double:
                    return reader.ReadDouble();
                case TypeCode.Decimal:
                    return reader.ReadDecimal();
                case TypeCode.DateTime:
                    // The Int64 is in DateTime.ToBinary form, so FromBinary restores the Kind as
                    // well as the ticks.
                    return DateTime.FromBinary(reader.ReadInt64());
                case TypeCode.String:
                    // ReadString expects a length-prefixed UTF-8 string, as BinaryWriter writes
                    // it.
                    return reader.ReadString();
                default:
                    throw new Exception("Unsupported value type in member data: " + typeCode);
            }
        }
    }
}
