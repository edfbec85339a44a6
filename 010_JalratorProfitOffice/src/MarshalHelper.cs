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
            if (Marshal.IsComObject(instance))
            {
                Marshal.FinalReleaseComObject(instance);
            }
        }

        /// <summary>
        /// Releases one reference of a COM wrapper; a managed object has none to release.
        /// </summary>
        public static void Release(object instance)
        {
            if (Marshal.IsComObject(instance))
            {
                Marshal.ReleaseComObject(instance);
            }
        }
    }
}
