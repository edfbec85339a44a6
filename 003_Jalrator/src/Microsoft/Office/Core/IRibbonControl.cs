/*
 * COM interface that Office passes to every ribbon callback: Id names the firing control, as
 * InvalidateControl expects, and Context returns the hosting window as IDispatch.
 */
namespace Microsoft.Office.Core
{
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [ComImport]
    [Guid("000C0395-0000-0000-C000-000000000046")]
    public interface IRibbonControl
    {
        [DispId(1)]
        string Id { [MethodImpl(MethodImplOptions.InternalCall)][return: MarshalAs(UnmanagedType.BStr)] [DispId(1)] get; }

        [DispId(2)]
        object Context { [MethodImpl(MethodImplOptions.InternalCall)][return: MarshalAs(UnmanagedType.IDispatch)] [DispId(2)] get; }
    }
}
