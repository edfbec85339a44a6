/*
 * Declares a subset of the Outlook object model for COM interop. The interfaces are bound by GUID,
 * and each member is reached through its DispId, so GUIDs and DispIds must match what Outlook
 * exposes. The delegates give the signatures for application, explorer, inspector and items
 * events, and each enum value is the number Outlook passes across COM.
 */
namespace Microsoft.Office.Interop.Outlook
{
    using Microsoft.Office.Core;
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [ComImport, Guid("0006304B-0000-0000-C000-000000000046")]
    public interface AddressEntry
    {
        /// <summary>
        /// Returns the Exchange user behind this entry; AddressEntryUserType tells what kind of
        /// entry it is.
        /// </summary>
        [DispId(0xfaf1)][MethodImpl(MethodImplOptions.InternalCall)][return: MarshalAs(UnmanagedType.Interface)] ExchangeUser GetExchangeUser();

        [DispId(0xfaf2)] OlAddressEntryUserType AddressEntryUserType { [MethodImpl(MethodImplOptions.InternalCall)][DispId(0xfaf2)] get; }
    }

    /// <summary>
    /// Item arrives untyped as IDispatch and must be cast; setting Cancel to true stops the send.
    /// </summary>
    public delegate void ApplicationEvents_11_ItemSendEventHandler([In, MarshalAs(UnmanagedType.IDispatch)] object Item, ref bool Cancel);

    [Guid("00063007-0000-0000-C000-000000000046"), ComImport]
    public interface Attachment
    {
        /// <summary>
        /// DisplayName can be read and written; the other attachment properties here are read-only.
        /// </summary>
        [DispId(0x3001)] string DisplayName { [MethodImpl(MethodImplOptions.InternalCall)][param: In, MarshalAs(UnmanagedType.BStr)][DispId(0x3001)] set; [MethodImpl(MethodImplOptions.InternalCall)][DispId(0x3001)][return: MarshalAs(UnmanagedType.BStr)] get; }

        [DispId(0x3704)] string FileName { [MethodImpl(MethodImplOptions.InternalCall)][return: MarshalAs(UnmanagedType.BStr)][DispId(0x3704)] get; }

        [DispId(0x5b)] int Index { [MethodImpl(MethodImplOptions.InternalCall)][DispId(0x5b)] get; }

        [DispId(0x3705)] OlAttachmentType Type { [MethodImpl(MethodImplOptions.InternalCall)][DispId(0x3705)] get; }

        [DispId(0xfafd)] PropertyAccessor PropertyAccessor { [MethodImpl(MethodImplOptions.InternalCall)][DispId(0xfafd)][return: MarshalAs(UnmanagedType.Interface)] get; }

        [DispId(0xfbe9)] int Size { [MethodImpl(MethodImplOptions.InternalCall)][DispId(0xfbe9)] get; }

        /// <summary>
        /// Writes the attachment to the given file path.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(104)]
        void SaveAsFile([In, MarshalAs(UnmanagedType.BStr)] string Path);
    }

    public delegate void ExplorerEvents_10_SelectionChangeEventHandler();

    public delegate void InspectorEvents_10_ActivateEventHandler();

    public delegate void InspectorEvents_10_CloseEventHandler();

    /// <summary>
    /// MainRibbon.InspectorsOnNewInspector has this signature.
    /// </summary>
    public delegate void InspectorsEvents_NewInspectorEventHandler([In, MarshalAs(UnmanagedType.Interface)] Inspector Inspector);

    /// <summary>
    /// The added item arrives as an untyped IDispatch object, so handlers must cast it to a
    /// specific item type.
    /// </summary>
    public delegate void ItemsEvents_ItemAddEventHandler([In, MarshalAs(UnmanagedType.IDispatch)] object Item);

    [Guid("00063006-0000-0000-C000-000000000046"), ComImport]
    public interface MAPIFolder
    {
        /// <summary>
        /// Uses the OlItemType values declared below.
        /// </summary>
        [DispId(0x3106)] OlItemType DefaultItemType { [MethodImpl(MethodImplOptions.InternalCall)][DispId(0x3106)] get; }

        [DispId(0x3100)] Items Items { [MethodImpl(MethodImplOptions.InternalCall)][DispId(0x3100)][return: MarshalAs(UnmanagedType.Interface)] get; }
    }

    /// <summary>
    /// Values are listed out of numeric order and leave gaps, so code must not rely on member order
    /// or a contiguous range.
    /// </summary>
    public enum OlAttachmentType
    {
        olByReference = 4,
        olByValue = 1,
        olEmbeddeditem = 5,
        olOLE = 6
    }

    public enum OlItemType
    {
        olAppointmentItem = 1,
        olContactItem = 2,
        olDistributionListItem = 7,
        olJournalItem = 4,
        olMailItem = 0,
        olMobileItemMMS = 12,
        olMobileItemSMS = 11,
        olNoteItem = 5,
        olPostItem = 6,
        olTaskItem = 3
    }

    /// <summary>
    /// Only the numeric value crosses COM, so a member's name can change but not its number.
    /// </summary>
    public enum OlSaveAsType
    {
        olDoc = 4,
        olHTML = 5,
        olICal = 8,
        olMHTML = 10,
        olMSG = 3,
        olMSGUnicode = 9,
        olRTF = 1,
        olTemplate = 2,
        olTXT = 0,
        olVCal = 7,
        olVCard = 6
    }

    /// <summary>
    /// Mixes hex and decimal literals; each is just the number Outlook expects for that property
    /// type.
    /// </summary>
    public enum OlUserPropertyType
    {
        olCombination = 0x13,
        olCurrency = 14,
        olDateTime = 5,
        olDuration = 7,
        olEnumeration = 0x15,
        olFormula = 0x12,
        olInteger = 20,
        olKeywords = 11,
        olNumber = 3,
        olOutlookInternal = 0,
        olPercent = 12,
        olSmartFrom = 0x16,
        olText = 1,
        olYesNo = 6
    }
}
