/*
 * Defines the object model of a document generation definition, usable both from .NET and from COM
 * clients. A CDocDefinition holds one root CDocDefRange. Each range holds one data source, a list
 * of child ranges and a list of sibling data sources. A data source points to a CViewDescription,
 * whose fields are CViewField items. Collections are stored in CSafeArray properties so COM
 * callers can fill them, while .NET code reads them through typed, lazily created wrappers. All
 * five classes are marked [Serializable] and each exposes a dual COM interface.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;

namespace Jalrator.Profit.Office.DocGen.Data
{
    /// <summary>
    /// The DispId values fix the dispatch numbers that late-bound COM callers use, so renumbering
    /// or reusing one within an interface changes which member existing callers reach.
    /// </summary>
    [ComVisible(true)]
    [Guid("dc9e7867-f6ea-4059-883c-d51e0a8ae891")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface _CDocDefDataSource
    {
        [DispId(1)]
        string Description { get; set; }

        [DispId(2)]
        CViewDescription View { get; set; }

        [DispId(3)]
        string SourceViewId { get; set; }
    }

    [ComVisible(true)]
    [Guid("701077a7-0914-425a-922a-58202a0fa518")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface _CDocDefinition
    {
        [DispId(1)]
        string Id { get; set; }

        [DispId(2)]
        string Description { get; set; }

        [DispId(3)]
        int LanguageId { get; set; }

        [DispId(4)]
        bool NeedsConversion { get; set; }

        [DispId(5)]
        CDocDefRange Range { get; set; }

        [DispId(6)]
        string TagData { get; set; }
    }

    [ComVisible(true)]
    [Guid("3eb40f54-6526-4145-8850-e01ef9ba7185")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface _CDocDefRange
    {
        [DispId(1)]
        string Description { get; set; }

        /// <summary>
        /// Collections cross the COM boundary as CSafeArray because generic types, such as the
        /// typed wrappers, cannot be exposed to COM.
        /// </summary>
        [DispId(2)]
        CSafeArray ChildRangesSafeArray { get; set; }

        [DispId(3)]
        CDocDefDataSource DataSource { get; set; }

        [DispId(4)]
        CSafeArray SiblingDataSourcesSafeArray { get; set; }
    }

    [ComVisible(true)]
    [Guid("d209c187-3495-49c8-97ff-bf7276e2604d")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface _CViewDescription
    {
        [DispId(1)]
        string SystemId { get; set; }

        [DispId(2)]
        string ViewId { get; set; }

        [DispId(3)]
        CSafeArray FieldsSafeArray { get; set; }
    }

    [ComVisible(true)]
    [Guid("1ed9ec60-e1bf-42a7-b67a-4e8f7ebbb32d")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface _CViewField
    {
        [DispId(1)]
        string FieldId { get; set; }

        [DispId(2)]
        string Description { get; set; }

        [DispId(3)]
        int FieldTypeValue { get; set; }
    }

    /// <summary>
    /// ClassInterfaceType.None together with a default interface means COM clients see only the
    /// members of _CDocDefDataSource, so Id below is reachable only from .NET.
    /// </summary>
    [Serializable]
    [ComVisible(true)]
    [Guid("dcd083c9-9482-4ace-9d08-80350b3552b1")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(_CDocDefDataSource))]
    [ProgId("JalratorDocGenData.CDocDefDataSource")]
    [DataContract]
    public class CDocDefDataSource : _CDocDefDataSource
    {
        /// <summary>
        /// Derived from the view rather than stored, so it is neither serialized nor part of the
        /// COM interface; reading it while View is null throws NullReferenceException.
        /// </summary>
        public string Id
        {
            get { return View.ViewId; }
        }

        [DataMember]
        public string Description { get; set; }

        [DataMember]
        public CViewDescription View { get; set; }

        [DataMember]
        public string SourceViewId { get; set; }
    }

    [Serializable]
    [ComVisible(true)]
    [Guid("e8be3d4b-e8c9-42a4-9e05-a9efae5b0f4a")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(_CDocDefinition))]
    [ProgId("JalratorDocGenData.CDocDefinition")]
    [DataContract]
    public class CDocDefinition : _CDocDefinition
    {
        [DataMember]
        public string Id { get; set; }

        [DataMember]
        public string Description { get; set; }

        [DataMember]
        public int LanguageId { get; set; }

        [DataMember]
        public bool NeedsConversion { get; set; }

        [DataMember]
        public CDocDefRange Range { get; set; }

        [DataMember]
        public string TagData { get; set; }
    }

    /// <summary>
    /// Ranges nest through ChildRangesSafeArray, forming a tree rooted at CDocDefinition.Range;
    /// each node carries its own data source plus any extra sibling data sources.
    /// </summary>
    [Serializable]
    [ComVisible(true)]
    [Guid("7d05d896-8b12-4c28-bd56-da3dde3fa3da")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(_CDocDefRange))]
    [ProgId("JalratorDocGenData.CDocDefRange")]
    [DataContract]
    public class CDocDefRange : _CDocDefRange
    {
        /// <summary>
        /// Cached wrapper, excluded from binary serialization by [NonSerialized] and from the data
        /// contract by having no [DataMember]; after deserialization it is null and is rebuilt on
        /// first access.
        /// </summary>
        [NonSerialized] private CSafeArrayWrapper<CDocDefRange> _childRanges;

        [NonSerialized] private CSafeArrayWrapper<CDocDefDataSource> _siblingDataSources;

        [DataMember]
        public string Description { get; set; }

        [DataMember]
        public CSafeArray ChildRangesSafeArray { get; set; }

        /// <summary>
        /// The wrapper is built once, but its delegate reads ChildRangesSafeArray on each use, so
        /// an array assigned later is seen through the same wrapper; while the property is null,
        /// Count, the indexer and enumeration throw NullReferenceException.
        /// </summary>
        public CSafeArrayWrapper<CDocDefRange> ChildRanges => _childRanges
                                                              ?? (_childRanges =
                                                                  new CSafeArrayWrapper<CDocDefRange>(
                                                                      () => ChildRangesSafeArray));

        [DataMember]
        public CDocDefDataSource DataSource { get; set; }

        [DataMember]
        public CSafeArray SiblingDataSourcesSafeArray { get; set; }

        /// <summary>
        /// Same lazy pattern as ChildRanges, over SiblingDataSourcesSafeArray; items are cast to
        /// CDocDefDataSource when read, so an item of another type throws InvalidCastException.
        /// </summary>
        public CSafeArrayWrapper<CDocDefDataSource> SiblingDataSources => _siblingDataSources
                                                                          ?? (_siblingDataSources =
                                                                              new CSafeArrayWrapper<CDocDefDataSource
                                                                              >(
                                                                                  () =>
                                                                                      SiblingDataSourcesSafeArray));
    }

    [Serializable]
    [ComVisible(true)]
    [Guid("28215f81-3b55-4f14-9824-8b89f63ffe78")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(_CViewDescription))]
    [ProgId("JalratorDocGenData.CViewDescription")]
    [DataContract]
    public class CViewDescription : _CViewDescription
    {
        [NonSerialized] private CSafeArrayWrapper<CViewField> _fields;

        /// <summary>
        /// Typed view of FieldsSafeArray, cached in _fields and rebuilt after deserialization; it
        /// holds no copy of the items, so changes made to the array through COM show up here.
        /// </summary>
        public CSafeArrayWrapper<CViewField> Fields => _fields
                                                       ?? (_fields =
                                                           new CSafeArrayWrapper<CViewField>(() => FieldsSafeArray));

        [DataMember]
        public CSafeArray FieldsSafeArray { get; set; }

        [DataMember]
        public string SystemId { get; set; }

        [DataMember]
        public string ViewId { get; set; }
    }

    [Serializable]
    [ComVisible(true)]
    [Guid("d07ca33a-2640-4578-825a-8e6a7a537db8")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(_CViewField))]
    [ProgId("JalratorDocGenData.CViewField")]
    public class CViewField : _CViewField
    {
        public string FieldId { get; set; }

        public string Description { get; set; }

        public int FieldTypeValue { get; set; }

        /// <summary>
        /// Maps the stored int to the enum with plain casts and no range check: setting FieldType
        /// stores the member's underlying number, and any int a COM client writes to FieldTypeValue
        /// reads back as this enum type, even when no member has that value.
        /// </summary>
        public ProfitLannetixDataType FieldType
        {
            get => (ProfitLannetixDataType)FieldTypeValue;
            set => FieldTypeValue = (int)value;
        }
    }
}
