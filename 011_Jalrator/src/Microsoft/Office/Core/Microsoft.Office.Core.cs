/*
 * Declares a COM-imported view of an Office document-properties collection that can be indexed and
 * enumerated through COM.
 */
using Microsoft.CSharp.RuntimeBinder;
using System;
using System.CodeDom.Compiler;
using System.Collections;
using System.Diagnostics.CodeAnalysis;
using System.Drawing.Imaging;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.Versioning;
using System.Security.Permissions;
namespace Microsoft.Office.Core
{
    [ComImport]
    [Guid("2DF8D04D-5BFA-101B-BDE5-00AA0044DE52")]
    public interface DocumentProperties : IEnumerable
    {
        /// <summary>
        /// The index travels as a VARIANT, so callers can pass any boxed value, such as a string or
        /// an integer; this getter is dispatch member 0.
        /// </summary>
        [DispId(0)]
        DocumentProperty this[[In][MarshalAs(UnmanagedType.Struct)] object Index]
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [LCIDConversion(1)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }

        /// <summary>
        /// The custom marshaler turns the COM IEnumVARIANT into a .NET IEnumerator, which is what
        /// lets foreach walk the collection.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        new IEnumerator GetEnumerator();
    }
}
