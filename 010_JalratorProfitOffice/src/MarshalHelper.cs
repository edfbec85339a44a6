using System.Runtime.InteropServices;

namespace Jalrator.Profit.Office
{
    public static class MarshalHelper
    {
        /// <summary>
        /// Releases every reference the COM wrapper holds, so the object is unusable afterwards
        /// through any reference.
        /// </summary>
        public static void FinalRelease(object instance)
        {
            Marshal.FinalReleaseComObject(instance);
        }
    }
}
