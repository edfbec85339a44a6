/*
 * The handle Office hands to Ribbon_Load: Invalidate reruns every control's callbacks,
 * InvalidateControl only those of the control with the given id.
 */
namespace Microsoft.Office.Core
{
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [ComImport]
    [Guid("000C03A7-0000-0000-C000-000000000046")]
    public interface IRibbonUI
    {
        [DispId(1)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Invalidate();

        [DispId(2)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void InvalidateControl([In][MarshalAs(UnmanagedType.BStr)] string ControlID);
    }
}
