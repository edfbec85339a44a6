/*
 * Defines the SOAP message shapes for five document operations: generating a preview, fetching
 * definition data, checking lock and authorization, releasing an edit lock and saving. Each
 * operation pairs a request and a response message contract marked IsWrapped=false, so the SOAP
 * body holds only the Body member's element, named and namespaced by its
 * MessageBodyMemberAttribute. DataContractSerializer then writes that Body class field by field in
 * Order sequence. All five request bodies start with a ProfitCredentials object followed by a
 * documentId string. A caller fills Body on the request and reads the single result field, if any,
 * from the response body.
 */
namespace Jalrator.DocGenServiceReference {
    [System.Runtime.Serialization.DataContractAttribute(Name="ProfitCredentials", Namespace="urn:Jalrator.Profit.Services")]
    public partial class ProfitCredentials : object {
        /// <summary>
        /// EmitDefaultValue=false on each string means a property left null is omitted from the XML
        /// rather than sent as a nil element, so the service sees it as absent. Order fixes the
        /// sequence 0 to 3, which here also matches alphabetical order, so renaming a property
        /// would not reorder the elements while its Order stays.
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

    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class GeneratePreviewRequest {
        /// <summary>
        /// With an unwrapped contract this Name is the top-level body element, so editing it
        /// changes what goes on the wire while renaming the class does not. Each response uses the
        /// same text with a Response suffix.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Name="GeneratePreview", Namespace="urn:Jalrator.Profit.Services", Order=0)]
        public GeneratePreviewRequestBody Body;
    }

    [System.Runtime.Serialization.DataContractAttribute(Namespace="urn:Jalrator.Profit.Services")]
    public partial class GeneratePreviewRequestBody {
        /// <summary>
        /// Credentials go first and the document id second; leaving credentials null drops the
        /// whole element from the request rather than sending an empty one.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public ProfitCredentials credentials;
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public string documentId;
        /// <summary>
        /// A byte array is serialized as base64 text; a null array is omitted, while an empty array
        /// is still written as an empty element.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=2)]
        public byte[] data;
    }

    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class GeneratePreviewResponse {
        [System.ServiceModel.MessageBodyMemberAttribute(Name="GeneratePreviewResponse", Namespace="urn:Jalrator.Profit.Services", Order=0)]
        public GeneratePreviewResponseBody Body;
    }

    [System.Runtime.Serialization.DataContractAttribute(Namespace="urn:Jalrator.Profit.Services")]
    public partial class GeneratePreviewResponseBody {
        /// <summary>
        /// Stays null if the reply has no GeneratePreviewResult element, because a missing optional
        /// member is simply not set on deserialization.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public byte[] GeneratePreviewResult;
    }

    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class GetDocumentDefinitionDataRequest {
        [System.ServiceModel.MessageBodyMemberAttribute(Name="GetDocumentDefinitionData", Namespace="urn:Jalrator.Profit.Services", Order=0)]
        public GetDocumentDefinitionDataRequestBody Body;
    }

    [System.Runtime.Serialization.DataContractAttribute(Namespace="urn:Jalrator.Profit.Services")]
    public partial class GetDocumentDefinitionDataRequestBody {
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public ProfitCredentials credentials;
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public string documentId;
    }

    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class GetDocumentDefinitionDataResponse {
        [System.ServiceModel.MessageBodyMemberAttribute(Name="GetDocumentDefinitionDataResponse", Namespace="urn:Jalrator.Profit.Services", Order=0)]
        public GetDocumentDefinitionDataResponseBody Body;
    }

    [System.Runtime.Serialization.DataContractAttribute(Namespace="urn:Jalrator.Profit.Services")]
    public partial class GetDocumentDefinitionDataResponseBody {
        /// <summary>
        /// Same byte-array handling as the preview result: null when the element is absent, empty
        /// when the service sends an empty element.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public byte[] GetDocumentDefinitionDataResult;
    }

    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class IsLockedAndAuthorizedDocumentRequest {
        [System.ServiceModel.MessageBodyMemberAttribute(Name="IsLockedAndAuthorizedDocument", Namespace="urn:Jalrator.Profit.Services", Order=0)]
        public IsLockedAndAuthorizedDocumentRequestBody Body;
    }

    [System.Runtime.Serialization.DataContractAttribute(Namespace="urn:Jalrator.Profit.Services")]
    public partial class IsLockedAndAuthorizedDocumentRequestBody {
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public ProfitCredentials credentials;
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public string documentId;
        /// <summary>
        /// This bool has no EmitDefaultValue=false, so false is written out explicitly; only the
        /// reference-type fields above can be left out.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(Order=2)]
        public bool isEditMode;
    }

    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class IsLockedAndAuthorizedDocumentResponse {
        [System.ServiceModel.MessageBodyMemberAttribute(Name="IsLockedAndAuthorizedDocumentResponse", Namespace="urn:Jalrator.Profit.Services", Order=0)]
        public IsLockedAndAuthorizedDocumentResponseBody Body;
    }

    [System.Runtime.Serialization.DataContractAttribute(Namespace="urn:Jalrator.Profit.Services")]
    public partial class IsLockedAndAuthorizedDocumentResponseBody {
        /// <summary>
        /// A reply missing this element leaves the field at its default false, so absence reads the
        /// same as an explicit false from the service.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(Order=0)]
        public bool IsLockedAndAuthorizedDocumentResult;
    }

    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class ReleaseEditLockRequest {
        [System.ServiceModel.MessageBodyMemberAttribute(Name="ReleaseEditLock", Namespace="urn:Jalrator.Profit.Services", Order=0)]
        public ReleaseEditLockRequestBody Body;
    }

    [System.Runtime.Serialization.DataContractAttribute(Namespace="urn:Jalrator.Profit.Services")]
    public partial class ReleaseEditLockRequestBody {
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public ProfitCredentials credentials;
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public string documentId;
    }

    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class ReleaseEditLockResponse {
        /// <summary>
        /// ReleaseEditLockResponseBody has no members, so this reply is just an empty element and
        /// tells the caller nothing beyond the call returning without a fault.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Name="ReleaseEditLockResponse", Namespace="urn:Jalrator.Profit.Services", Order=0)]
        public ReleaseEditLockResponseBody Body;
    }

    [System.Runtime.Serialization.DataContractAttribute(Namespace="urn:Jalrator.Profit.Services")]
    public partial class ReleaseEditLockResponseBody {
    }

    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class SaveDocumentRequest {
        [System.ServiceModel.MessageBodyMemberAttribute(Name="SaveDocument", Namespace="urn:Jalrator.Profit.Services", Order=0)]
        public SaveDocumentRequestBody Body;
    }

    [System.Runtime.Serialization.DataContractAttribute(Namespace="urn:Jalrator.Profit.Services")]
    public partial class SaveDocumentRequestBody {
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public ProfitCredentials credentials;
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public string documentId;
        /// <summary>
        /// Same three fields in the same order as the preview request: credentials, document id,
        /// then the document bytes, with a null array omitted.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=2)]
        public byte[] data;
    }

    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class SaveDocumentResponse {
        [System.ServiceModel.MessageBodyMemberAttribute(Name="SaveDocumentResponse", Namespace="urn:Jalrator.Profit.Services", Order=0)]
        public SaveDocumentResponseBody Body;
    }

    [System.Runtime.Serialization.DataContractAttribute(Namespace="urn:Jalrator.Profit.Services")]
    public partial class SaveDocumentResponseBody {
        /// <summary>
        /// Like the lock check result, an absent element deserializes as false.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(Order=0)]
        public bool SaveDocumentResult;
    }
}
