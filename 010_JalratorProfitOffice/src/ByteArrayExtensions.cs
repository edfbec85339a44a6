/*
 * Two byte arrays are compared element by element; two nulls count as equal, and a null against a
 * non-null array counts as unequal.
 */
namespace Jalrator.Profit.Office
{
    public static class ByteArrayExtensions
    {
        public static bool EqualsContent(this byte[] array, byte[] otherArray)
        {
            if (array == null && otherArray == null)
            {
                return true;
            }

            if (array == null || otherArray == null || array.Length != otherArray.Length)
            {
                return false;
            }

            int length = array.Length;

            // The lengths already match here, so indexing otherArray stays in range; the first
            // differing byte ends the comparison.
            for (int i = 0; i < length; ++i)
            {
                if (array[i] != otherArray[i])
                {
                    return false;
                }
            }

            return true;
        }
    }
}
