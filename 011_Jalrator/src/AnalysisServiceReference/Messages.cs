/*
 * Declares the SOAP message and data contracts exchanged with the analysis service in the
 * namespace urn:Jalrator.Profit.Services. Each operation has a request and a response message
 * contract with IsWrapped=false. Their single body member names the body element after the
 * operation, with "Response" appended for replies, and holds a data contract class with one field
 * per parameter or at most one Result field. Data classes such as ProfitCredentials,
 * MemberDataInfo and the metadata tree travel inside those bodies. Order fixes the element
 * sequence, EmitDefaultValue=false leaves out nulls and zeros, and IsRequired=true makes a missing
 * element fail deserialization.
 */
namespace Jalrator.AnalysisServiceReference {
    [System.Runtime.Serialization.DataContractAttribute(Name="ProfitCredentials", Namespace="urn:Jalrator.Profit.Services")]
    public partial class ProfitCredentials : object {
        /// <summary>
        /// Credentials appear in 11 of the 14 request bodies. Each of the four strings is left out
        /// of the XML when null, and Order writes them as EnvironmentName, Password, SecurityToken
        /// and UserName.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string EnvironmentName { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public string Password { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=2)]
        public string SecurityToken { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=3)]
        public string UserName { get; set; }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="AnalysisProfitSettingsDto", Namespace="urn:Jalrator.Profit.Services")]
    public partial class AnalysisProfitSettingsDto : object {
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="AnalysisReadFileInfo", Namespace="urn:Jalrator.Profit.Services")]
    public partial class AnalysisReadFileInfo : object {
        /// <summary>
        /// Size and FileFormat are both required, so each is always written, 0 included, and a
        /// reply that lacks either one fails to deserialize. FileFormat travels as a plain int with
        /// no range check by the serializer.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=0)]
        public long Size { get; set; }
        /// <summary>
        /// This type is both the PrepareReadAnalysisFile result and the FileInfo of an
        /// AnalysisReadRequest, so a returned value fits straight into the next request.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=1)]
        public int FileFormat { get; set; }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="AnalysisReadRequest", Namespace="urn:Jalrator.Profit.Services")]
    public partial class AnalysisReadRequest : object {
        /// <summary>
        /// FileInfo, SystemId and AnalysisId are each left out when null; the whole request travels
        /// as the info field of a ReadAnalysisFile body.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public AnalysisReadFileInfo FileInfo { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public string SystemId { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=2)]
        public string AnalysisId { get; set; }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="MemberDataInfo", Namespace="urn:Jalrator.Profit.Services")]
    public partial class MemberDataInfo : object {
        /// <summary>
        /// ChunkId is a string that is left out when null; the ReadMemberData and ClearMemberData
        /// bodies take a chunkId string paired with environmentId instead of credentials.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string ChunkId { get; set; }
        /// <summary>
        /// TotalSize is required, so a value of 0 is still written and an element without it is
        /// rejected on reading.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=1)]
        public long TotalSize { get; set; }
        /// <summary>
        /// The array is left out only when null; an empty array is not the default value, so it is
        /// still written as an empty element.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=2)]
        public int[] BlockSizes { get; set; }
        /// <summary>
        /// Required like TotalSize, so false is written explicitly rather than dropped.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=3)]
        public bool IsValidMetaData { get; set; }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="MemberDataBlock", Namespace="urn:Jalrator.Profit.Services")]
    public partial class MemberDataBlock : object {
        /// <summary>
        /// The block's bytes travel as base64 text under the data contract serializer and are left
        /// out when the array is null.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public byte[] Data { get; set; }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="AnalysisMetaDataDto", Namespace="urn:Jalrator.Profit.Services")]
    public partial class AnalysisMetaDataDto : object {
        /// <summary>
        /// All four flags are required, so each one appears in every serialized metadata object
        /// even when false, and a reply that lacks one fails to deserialize.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=0)]
        public bool IsCustom { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=1)]
        public bool IsViewSpecific { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=2)]
        public bool ContainsSensitiveData { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=3)]
        public bool NeedsClientHandler { get; set; }
        /// <summary>
        /// Members is left out when null. Each entry leads to a view and from there to fields, so
        /// the metadata forms a tree of analysis, members, view and fields.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=4)]
        public AnalysisMemberMetaDataDto[] Members { get; set; }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="AnalysisMemberMetaDataDto", Namespace="urn:Jalrator.Profit.Services")]
    public partial class AnalysisMemberMetaDataDto : object {
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string MemberId { get; set; }
        /// <summary>
        /// IsCustom is required here as it is on the analysis level, so a member element without it
        /// is rejected.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=1)]
        public bool IsCustom { get; set; }
        /// <summary>
        /// View is left out when null, which leaves that member without view or field metadata on
        /// the receiving side.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=2)]
        public AnalysisMemberViewMetaDataDto View { get; set; }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="AnalysisMemberViewMetaDataDto", Namespace="urn:Jalrator.Profit.Services")]
    public partial class AnalysisMemberViewMetaDataDto : object {
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string SystemId { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public string ViewId { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=2)]
        public string Description { get; set; }
        /// <summary>
        /// IsInMemoryView is required and always written, while the three strings before it are
        /// each dropped when null.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=3)]
        public bool IsInMemoryView { get; set; }
        /// <summary>
        /// The field list for this view, left out when the array is null.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=4)]
        public AnalysisDataSourceFieldMetaDataDto[] Fields { get; set; }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="AnalysisDataSourceFieldMetaDataDto", Namespace="urn:Jalrator.Profit.Services")]
    public partial class AnalysisDataSourceFieldMetaDataDto : object {
        /// <summary>
        /// Id, Description and ColumnHeader are optional strings. The four members from Order 3
        /// onward are required, so a field element missing any of them fails to deserialize.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string Id { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public string Description { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=2)]
        public string ColumnHeader { get; set; }
        /// <summary>
        /// DataType and ControlType travel as plain ints; the serializer checks only that they are
        /// present.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=3)]
        public int DataType { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=4)]
        public int ControlType { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=5)]
        public bool GroupDigits { get; set; }
        /// <summary>
        /// Required members keep EmitDefaultValue at its default of true, so a DecimalCount of 0 is
        /// written as 0.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=6)]
        public int DecimalCount { get; set; }
    }

    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class ClearMemberDataRequest {
        /// <summary>
        /// With IsWrapped=false there is no wrapper element, so the SOAP body element is
        /// ClearMemberData itself, with the body class's fields as its children.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Name="ClearMemberData", Namespace="urn:Jalrator.Profit.Services", Order=0)]
        public ClearMemberDataRequestBody Body;
    }

    [System.Runtime.Serialization.DataContractAttribute(Namespace="urn:Jalrator.Profit.Services")]
    public partial class ClearMemberDataRequestBody {
        /// <summary>
        /// This request names its target by environmentId and chunkId rather than by credentials;
        /// both are left out when null.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string environmentId;
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public string chunkId;
    }

    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class ClearMemberDataResponse {
        /// <summary>
        /// The reply element is ClearMemberDataResponse; its body class declares no data members,
        /// so the reply carries no values.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Name="ClearMemberDataResponse", Namespace="urn:Jalrator.Profit.Services", Order=0)]
        public ClearMemberDataResponseBody Body;
    }

    [System.Runtime.Serialization.DataContractAttribute(Namespace="urn:Jalrator.Profit.Services")]
    public partial class ClearMemberDataResponseBody {
    }

    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class GetAnalysisSystemIdGuidFromDescriptionRequest {
        /// <summary>
        /// The request element is GetAnalysisSystemIdGuidFromDescription, and the body below
        /// supplies its children.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Name="GetAnalysisSystemIdGuidFromDescription", Namespace="urn:Jalrator.Profit.Services", Order=0)]
        public GetAnalysisSystemIdGuidFromDescriptionRequestBody Body;
    }

    [System.Runtime.Serialization.DataContractAttribute(Namespace="urn:Jalrator.Profit.Services")]
    public partial class GetAnalysisSystemIdGuidFromDescriptionRequestBody {
        /// <summary>
        /// credentials is written first and description second, each only when not null.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public ProfitCredentials credentials;
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public string description;
    }

    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class GetAnalysisSystemIdGuidFromDescriptionResponse {
        [System.ServiceModel.MessageBodyMemberAttribute(Name="GetAnalysisSystemIdGuidFromDescriptionResponse", Namespace="urn:Jalrator.Profit.Services", Order=0)]
        public GetAnalysisSystemIdGuidFromDescriptionResponseBody Body;
    }

    [System.Runtime.Serialization.DataContractAttribute(Namespace="urn:Jalrator.Profit.Services")]
    public partial class GetAnalysisSystemIdGuidFromDescriptionResponseBody {
        /// <summary>
        /// The result arrives as a single string, and stays null when the reply holds no such
        /// element.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string GetAnalysisSystemIdGuidFromDescriptionResult;
    }

    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class GetBezettingsAnalysisHandlerRequest {
        [System.ServiceModel.MessageBodyMemberAttribute(Name="GetBezettingsAnalysisHandler", Namespace="urn:Jalrator.Profit.Services", Order=0)]
        public GetBezettingsAnalysisHandlerRequestBody Body;
    }

    [System.Runtime.Serialization.DataContractAttribute(Namespace="urn:Jalrator.Profit.Services")]
    public partial class GetBezettingsAnalysisHandlerRequestBody {
        /// <summary>
        /// Eight parameters at Order 0 to 7; the six strings are each left out when null.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public ProfitCredentials credentials;
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public string description;
        /// <summary>
        /// dateFrom and dateTo are typed as strings, so the serializer applies no date format to
        /// them.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=2)]
        public string dateFrom;
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=3)]
        public string dateTo;
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=4)]
        public string periodTable;
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=5)]
        public string employer;
        /// <summary>
        /// formation and calendar have no EmitDefaultValue setting, so false is still written; for
        /// example, formation=false and calendar=true sends both elements.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(Order=6)]
        public bool formation;
        [System.Runtime.Serialization.DataMemberAttribute(Order=7)]
        public bool calendar;
    }

    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class GetBezettingsAnalysisHandlerResponse {
        [System.ServiceModel.MessageBodyMemberAttribute(Name="GetBezettingsAnalysisHandlerResponse", Namespace="urn:Jalrator.Profit.Services", Order=0)]
        public GetBezettingsAnalysisHandlerResponseBody Body;
    }

    [System.Runtime.Serialization.DataContractAttribute(Namespace="urn:Jalrator.Profit.Services")]
    public partial class GetBezettingsAnalysisHandlerResponseBody {
        /// <summary>
        /// A string result, null when the element is absent from the reply.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string GetBezettingsAnalysisHandlerResult;
    }

    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class GetProfitSettingsRequest {
        /// <summary>
        /// The request element is GetProfitSettings; its body holds only credentials.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Name="GetProfitSettings", Namespace="urn:Jalrator.Profit.Services", Order=0)]
        public GetProfitSettingsRequestBody Body;
    }

    [System.Runtime.Serialization.DataContractAttribute(Namespace="urn:Jalrator.Profit.Services")]
    public partial class GetProfitSettingsRequestBody {
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public ProfitCredentials credentials;
    }

    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class GetProfitSettingsResponse {
        [System.ServiceModel.MessageBodyMemberAttribute(Name="GetProfitSettingsResponse", Namespace="urn:Jalrator.Profit.Services", Order=0)]
        public GetProfitSettingsResponseBody Body;
    }

    [System.Runtime.Serialization.DataContractAttribute(Namespace="urn:Jalrator.Profit.Services")]
    public partial class GetProfitSettingsResponseBody {
        /// <summary>
        /// The result type AnalysisProfitSettingsDto declares no data members, so no values are
        /// read from it through this contract.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public AnalysisProfitSettingsDto GetProfitSettingsResult;
    }

    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class GetSocialAnalysisHandlerRequest {
        [System.ServiceModel.MessageBodyMemberAttribute(Name="GetSocialAnalysisHandler", Namespace="urn:Jalrator.Profit.Services", Order=0)]
        public GetSocialAnalysisHandlerRequestBody Body;
    }

    [System.Runtime.Serialization.DataContractAttribute(Namespace="urn:Jalrator.Profit.Services")]
    public partial class GetSocialAnalysisHandlerRequestBody {
        /// <summary>
        /// Shares credentials, description, employer and periodTable with the
        /// GetBezettingsAnalysisHandler body, but employer comes before periodTable here, and there
        /// are no dates or flags.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public ProfitCredentials credentials;
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public string description;
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=2)]
        public string employer;
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=3)]
        public string periodTable;
    }

    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class GetSocialAnalysisHandlerResponse {
        [System.ServiceModel.MessageBodyMemberAttribute(Name="GetSocialAnalysisHandlerResponse", Namespace="urn:Jalrator.Profit.Services", Order=0)]
        public GetSocialAnalysisHandlerResponseBody Body;
    }

    [System.Runtime.Serialization.DataContractAttribute(Namespace="urn:Jalrator.Profit.Services")]
    public partial class GetSocialAnalysisHandlerResponseBody {
        /// <summary>
        /// A string result, like the GetBezettingsAnalysisHandler reply, null when absent.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string GetSocialAnalysisHandlerResult;
    }

    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class HasValidLockRequest {
        [System.ServiceModel.MessageBodyMemberAttribute(Name="HasValidLock", Namespace="urn:Jalrator.Profit.Services", Order=0)]
        public HasValidLockRequestBody Body;
    }

    [System.Runtime.Serialization.DataContractAttribute(Namespace="urn:Jalrator.Profit.Services")]
    public partial class HasValidLockRequestBody {
        /// <summary>
        /// credentials and analysisId, each left out when null; ReleaseEditLock takes the same two
        /// parameters.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public ProfitCredentials credentials;
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public string analysisId;
    }

    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class HasValidLockResponse {
        [System.ServiceModel.MessageBodyMemberAttribute(Name="HasValidLockResponse", Namespace="urn:Jalrator.Profit.Services", Order=0)]
        public HasValidLockResponseBody Body;
    }

    [System.Runtime.Serialization.DataContractAttribute(Namespace="urn:Jalrator.Profit.Services")]
    public partial class HasValidLockResponseBody {
        /// <summary>
        /// No EmitDefaultValue setting, so false is written as an element, and a reply without the
        /// element leaves the field false.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(Order=0)]
        public bool HasValidLockResult;
    }

    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class PrepareReadAnalysisFileRequest {
        [System.ServiceModel.MessageBodyMemberAttribute(Name="PrepareReadAnalysisFile", Namespace="urn:Jalrator.Profit.Services", Order=0)]
        public PrepareReadAnalysisFileRequestBody Body;
    }

    [System.Runtime.Serialization.DataContractAttribute(Namespace="urn:Jalrator.Profit.Services")]
    public partial class PrepareReadAnalysisFileRequestBody {
        /// <summary>
        /// credentials, systemId and analysisId in that order, each left out when null.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public ProfitCredentials credentials;
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public string systemId;
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=2)]
        public string analysisId;
    }

    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class PrepareReadAnalysisFileResponse {
        [System.ServiceModel.MessageBodyMemberAttribute(Name="PrepareReadAnalysisFileResponse", Namespace="urn:Jalrator.Profit.Services", Order=0)]
        public PrepareReadAnalysisFileResponseBody Body;
    }

    [System.Runtime.Serialization.DataContractAttribute(Namespace="urn:Jalrator.Profit.Services")]
    public partial class PrepareReadAnalysisFileResponseBody {
        /// <summary>
        /// The returned AnalysisReadFileInfo has the type that AnalysisReadRequest.FileInfo expects
        /// in a ReadAnalysisFile request.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public AnalysisReadFileInfo PrepareReadAnalysisFileResult;
    }

    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class PrepareReadMemberDataRequest {
        [System.ServiceModel.MessageBodyMemberAttribute(Name="PrepareReadMemberData", Namespace="urn:Jalrator.Profit.Services", Order=0)]
        public PrepareReadMemberDataRequestBody Body;
    }

    [System.Runtime.Serialization.DataContractAttribute(Namespace="urn:Jalrator.Profit.Services")]
    public partial class PrepareReadMemberDataRequestBody {
        /// <summary>
        /// Six parameters; the V2 body repeats them in the same order and adds unitId at Order 6.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public ProfitCredentials credentials;
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public string systemId;
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=2)]
        public string viewId;
        /// <summary>
        /// The hash bytes are sent as base64 text and left out when the array is null.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=3)]
        public byte[] expectedViewMetaDataHash;
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=4)]
        public string handlerData;
        /// <summary>
        /// filterData and handlerData are opaque strings to this contract, each dropped when null.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=5)]
        public string filterData;
    }

    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class PrepareReadMemberDataResponse {
        [System.ServiceModel.MessageBodyMemberAttribute(Name="PrepareReadMemberDataResponse", Namespace="urn:Jalrator.Profit.Services", Order=0)]
        public PrepareReadMemberDataResponseBody Body;
    }

    [System.Runtime.Serialization.DataContractAttribute(Namespace="urn:Jalrator.Profit.Services")]
    public partial class PrepareReadMemberDataResponseBody {
        /// <summary>
        /// A MemberDataInfo, the same reply type as the Test and V2 operations.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public MemberDataInfo PrepareReadMemberDataResult;
    }

    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class PrepareReadMemberDataTestRequest {
        [System.ServiceModel.MessageBodyMemberAttribute(Name="PrepareReadMemberDataTest", Namespace="urn:Jalrator.Profit.Services", Order=0)]
        public PrepareReadMemberDataTestRequestBody Body;
    }

    [System.Runtime.Serialization.DataContractAttribute(Namespace="urn:Jalrator.Profit.Services")]
    public partial class PrepareReadMemberDataTestRequestBody {
        /// <summary>
        /// The test request carries a single string and no credentials.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string test;
    }

    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class PrepareReadMemberDataTestResponse {
        [System.ServiceModel.MessageBodyMemberAttribute(Name="PrepareReadMemberDataTestResponse", Namespace="urn:Jalrator.Profit.Services", Order=0)]
        public PrepareReadMemberDataTestResponseBody Body;
    }

    [System.Runtime.Serialization.DataContractAttribute(Namespace="urn:Jalrator.Profit.Services")]
    public partial class PrepareReadMemberDataTestResponseBody {
        /// <summary>
        /// Returns the same MemberDataInfo shape as PrepareReadMemberData.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public MemberDataInfo PrepareReadMemberDataTestResult;
    }

    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class PrepareReadMemberDataV2Request {
        [System.ServiceModel.MessageBodyMemberAttribute(Name="PrepareReadMemberDataV2", Namespace="urn:Jalrator.Profit.Services", Order=0)]
        public PrepareReadMemberDataV2RequestBody Body;
    }

    [System.Runtime.Serialization.DataContractAttribute(Namespace="urn:Jalrator.Profit.Services")]
    public partial class PrepareReadMemberDataV2RequestBody {
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public ProfitCredentials credentials;
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public string systemId;
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=2)]
        public string viewId;
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=3)]
        public byte[] expectedViewMetaDataHash;
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=4)]
        public string handlerData;
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=5)]
        public string filterData;
        /// <summary>
        /// unitId is the only addition over PrepareReadMemberData and is left out when null, so a
        /// V2 body with a null unitId has the same child elements under a different element name.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=6)]
        public string unitId;
    }

    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class PrepareReadMemberDataV2Response {
        [System.ServiceModel.MessageBodyMemberAttribute(Name="PrepareReadMemberDataV2Response", Namespace="urn:Jalrator.Profit.Services", Order=0)]
        public PrepareReadMemberDataV2ResponseBody Body;
    }

    [System.Runtime.Serialization.DataContractAttribute(Namespace="urn:Jalrator.Profit.Services")]
    public partial class PrepareReadMemberDataV2ResponseBody {
        /// <summary>
        /// A MemberDataInfo, like the other prepare calls for member data.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public MemberDataInfo PrepareReadMemberDataV2Result;
    }

    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class ReadAnalysisFileRequest {
        [System.ServiceModel.MessageBodyMemberAttribute(Name="ReadAnalysisFile", Namespace="urn:Jalrator.Profit.Services", Order=0)]
        public ReadAnalysisFileRequestBody Body;
    }

    [System.Runtime.Serialization.DataContractAttribute(Namespace="urn:Jalrator.Profit.Services")]
    public partial class ReadAnalysisFileRequestBody {
        /// <summary>
        /// credentials and info are dropped when null, but offset has no EmitDefaultValue setting,
        /// so an offset of 0 is still sent as an element.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public ProfitCredentials credentials;
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public AnalysisReadRequest info;
        [System.Runtime.Serialization.DataMemberAttribute(Order=2)]
        public long offset;
    }

    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class ReadAnalysisFileResponse {
        [System.ServiceModel.MessageBodyMemberAttribute(Name="ReadAnalysisFileResponse", Namespace="urn:Jalrator.Profit.Services", Order=0)]
        public ReadAnalysisFileResponseBody Body;
    }

    [System.Runtime.Serialization.DataContractAttribute(Namespace="urn:Jalrator.Profit.Services")]
    public partial class ReadAnalysisFileResponseBody {
        /// <summary>
        /// The bytes arrive as base64 text directly in the result, and the field stays null when
        /// the element is absent.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public byte[] ReadAnalysisFileResult;
    }

    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class ReadAnalysisMetaDataRequest {
        [System.ServiceModel.MessageBodyMemberAttribute(Name="ReadAnalysisMetaData", Namespace="urn:Jalrator.Profit.Services", Order=0)]
        public ReadAnalysisMetaDataRequestBody Body;
    }

    [System.Runtime.Serialization.DataContractAttribute(Namespace="urn:Jalrator.Profit.Services")]
    public partial class ReadAnalysisMetaDataRequestBody {
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public ProfitCredentials credentials;
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public string analysisId;
        /// <summary>
        /// isMaintenanceMode is always written, false included; the two strings around it are left
        /// out when null.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(Order=2)]
        public bool isMaintenanceMode;
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=3)]
        public string directViewBufferMetaData;
    }

    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class ReadAnalysisMetaDataResponse {
        [System.ServiceModel.MessageBodyMemberAttribute(Name="ReadAnalysisMetaDataResponse", Namespace="urn:Jalrator.Profit.Services", Order=0)]
        public ReadAnalysisMetaDataResponseBody Body;
    }

    [System.Runtime.Serialization.DataContractAttribute(Namespace="urn:Jalrator.Profit.Services")]
    public partial class ReadAnalysisMetaDataResponseBody {
        /// <summary>
        /// The root of the metadata tree, with its four required flags and the member list.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public AnalysisMetaDataDto ReadAnalysisMetaDataResult;
    }

    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class ReadMemberDataRequest {
        [System.ServiceModel.MessageBodyMemberAttribute(Name="ReadMemberData", Namespace="urn:Jalrator.Profit.Services", Order=0)]
        public ReadMemberDataRequestBody Body;
    }

    [System.Runtime.Serialization.DataContractAttribute(Namespace="urn:Jalrator.Profit.Services")]
    public partial class ReadMemberDataRequestBody {
        /// <summary>
        /// Addressed by environmentId and chunkId like ClearMemberData; offset and size are always
        /// written, so an offset of 0 with a size of 0 still sends both elements.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string environmentId;
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public string chunkId;
        [System.Runtime.Serialization.DataMemberAttribute(Order=2)]
        public long offset;
        [System.Runtime.Serialization.DataMemberAttribute(Order=3)]
        public long size;
    }

    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class ReadMemberDataResponse {
        [System.ServiceModel.MessageBodyMemberAttribute(Name="ReadMemberDataResponse", Namespace="urn:Jalrator.Profit.Services", Order=0)]
        public ReadMemberDataResponseBody Body;
    }

    [System.Runtime.Serialization.DataContractAttribute(Namespace="urn:Jalrator.Profit.Services")]
    public partial class ReadMemberDataResponseBody {
        /// <summary>
        /// The bytes come wrapped in MemberDataBlock.Data rather than as a bare byte array, unlike
        /// the ReadAnalysisFile result.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public MemberDataBlock ReadMemberDataResult;
    }

    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class ReleaseEditLockRequest {
        [System.ServiceModel.MessageBodyMemberAttribute(Name="ReleaseEditLock", Namespace="urn:Jalrator.Profit.Services", Order=0)]
        public ReleaseEditLockRequestBody Body;
    }

    [System.Runtime.Serialization.DataContractAttribute(Namespace="urn:Jalrator.Profit.Services")]
    public partial class ReleaseEditLockRequestBody {
        /// <summary>
        /// The same two parameters as HasValidLock, each left out when null.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public ProfitCredentials credentials;
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public string analysisId;
    }

    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class ReleaseEditLockResponse {
        /// <summary>
        /// The reply element is ReleaseEditLockResponse; like ClearMemberDataResponseBody, its body
        /// class declares no data members.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Name="ReleaseEditLockResponse", Namespace="urn:Jalrator.Profit.Services", Order=0)]
        public ReleaseEditLockResponseBody Body;
    }

    [System.Runtime.Serialization.DataContractAttribute(Namespace="urn:Jalrator.Profit.Services")]
    public partial class ReleaseEditLockResponseBody {
    }
}
