/*
 * Declares a COM-imported single document property whose value and name can be read, replaced or
 * deleted through COM calls.
 */
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
namespace Microsoft.Office.Core
{
    [ComImport]
    [Guid("2DF8D04E-5BFA-101B-BDE5-00AA0044DE52")]
    [DefaultMember("Value")]
    public interface DocumentProperty
    {
        /// <summary>
        /// Value is dispatch member 0 and the interface's default member, marshalled as a VARIANT
        /// in both directions.
        /// </summary>
        [DispId(0)]
        object Value
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [LCIDConversion(0)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [LCIDConversion(0)]
            [param: In]
            [param: MarshalAs(UnmanagedType.Struct)]
            set;
        }

        /// <summary>
        /// Name crosses the COM boundary as a BSTR in both directions.
        /// </summary>
        [DispId(3)]
        string Name
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [LCIDConversion(0)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [LCIDConversion(0)]
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }

        /// <summary>
        /// Removes this property through the underlying COM object.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Delete();
    }
}
