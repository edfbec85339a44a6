/*
 * Defines the SOAP message shapes for operations on contacts and contact links, whole-file and
 * chunked uploads, subjects and their attachments, a fiscal report, a notification hub ticket, URL
 * validation, and version lookup and validation. Each operation is a pair of unwrapped message
 * contracts whose single Body member is the operation element, written field by field in Order
 * sequence by DataContractSerializer. Most request bodies authenticate with environmentId, userId,
 * password and userToken strings, while some carry only userToken, a securityToken or a contextId.
 * The contracts impose no call order; related operations are tied only by string ids passed
 * between them, such as chunkedFileId and fileId.
 */
namespace Jalrator.OSCServiceReference {
    [System.Runtime.Serialization.DataContractAttribute(Name="AssemblyVersionInfo", Namespace="urn:Jalrator.Profit.Services")]
    public partial class AssemblyVersionInfo : object {
        /// <summary>
        /// Instances travel as items of ValidateVersionRequestBody.clientInfos. Both strings are
        /// sent as given, with no version format checked by this type, and a null one is left out
        /// of its item.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string AssemblyName { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public string Version { get; set; }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="VersionValidationResult", Namespace="urn:Jalrator.Profit.Services")]
    public partial class VersionValidationResult : object {
        /// <summary>
        /// Returned as ValidateVersionResult. Status and Detail are free strings, so whatever
        /// values Status can take are set by the service, not by this type, and either is null when
        /// its element is absent.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string Status { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public string Detail { get; set; }
    }

    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class CreateContactLinkRequest {
        /// <summary>
        /// This element name and namespace are what goes on the wire, so renaming the class leaves
        /// the message unchanged while editing Name does not; every response below uses the same
        /// text plus Response.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Name="CreateContactLink", Namespace="urn:Jalrator.Profit.Services", Order=0)]
        public CreateContactLinkRequestBody Body;
    }

    [System.Runtime.Serialization.DataContractAttribute(Namespace="urn:Jalrator.Profit.Services")]
    public partial class CreateContactLinkRequestBody {
        /// <summary>
        /// The four authentication strings come first, and contactEmailAddresses sits at Order 3,
        /// pushing userToken to Order 4. Changing any Order value changes the element sequence the
        /// service receives.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string environmentId;
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public string userId;
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=2)]
        public string password;
        /// <summary>
        /// contactEmailAddresses is a single string, not a list, so any separator between several
        /// addresses is carried inside the text and never checked here.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=3)]
        public string contactEmailAddresses;
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=4)]
        public string userToken;
    }

    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class CreateContactLinkResponse {
        /// <summary>
        /// CreateContactLinkResponseBody has no members, so a successful reply is just the empty
        /// element and no link id comes back to the caller.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Name="CreateContactLinkResponse", Namespace="urn:Jalrator.Profit.Services", Order=0)]
        public CreateContactLinkResponseBody Body;
    }

    [System.Runtime.Serialization.DataContractAttribute(Namespace="urn:Jalrator.Profit.Services")]
    public partial class CreateContactLinkResponseBody {
    }

    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class DeleteChunkedFileRequest {
        [System.ServiceModel.MessageBodyMemberAttribute(Name="DeleteChunkedFile", Namespace="urn:Jalrator.Profit.Services", Order=0)]
        public DeleteChunkedFileRequestBody Body;
    }

    [System.Runtime.Serialization.DataContractAttribute(Namespace="urn:Jalrator.Profit.Services")]
    public partial class DeleteChunkedFileRequestBody {
        /// <summary>
        /// environmentId, userId, password and userToken fill Orders 0 to 3 here, the same layout
        /// GetAllContacts, GetSubjectTypes, GetVersion, RefreshHashes and FinishChunkedFile use;
        /// chunkedFileId then follows at Order 4.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string environmentId;
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public string userId;
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=2)]
        public string password;
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=3)]
        public string userToken;
        /// <summary>
        /// The chunked file is named only by this id; a null id is omitted rather than sent empty.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=4)]
        public string chunkedFileId;
    }

    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class DeleteChunkedFileResponse {
        /// <summary>
        /// DeleteChunkedFileResponseBody is empty, so deletion reports nothing back apart from a
        /// fault if the call fails.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Name="DeleteChunkedFileResponse", Namespace="urn:Jalrator.Profit.Services", Order=0)]
        public DeleteChunkedFileResponseBody Body;
    }

    [System.Runtime.Serialization.DataContractAttribute(Namespace="urn:Jalrator.Profit.Services")]
    public partial class DeleteChunkedFileResponseBody {
    }

    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class FinishChunkedFileRequest {
        [System.ServiceModel.MessageBodyMemberAttribute(Name="FinishChunkedFile", Namespace="urn:Jalrator.Profit.Services", Order=0)]
        public FinishChunkedFileRequestBody Body;
    }

    [System.Runtime.Serialization.DataContractAttribute(Namespace="urn:Jalrator.Profit.Services")]
    public partial class FinishChunkedFileRequestBody {
        /// <summary>
        /// Same five fields in the same order as DeleteChunkedFileRequestBody; the two bodies
        /// differ only in the element name their message contract gives them.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string environmentId;
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public string userId;
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=2)]
        public string password;
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=3)]
        public string userToken;
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=4)]
        public string chunkedFileId;
    }

    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class FinishChunkedFileResponse {
        /// <summary>
        /// The empty reply means finishing a chunked file returns no value, unlike
        /// FinishFileUpload, which returns a string.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Name="FinishChunkedFileResponse", Namespace="urn:Jalrator.Profit.Services", Order=0)]
        public FinishChunkedFileResponseBody Body;
    }

    [System.Runtime.Serialization.DataContractAttribute(Namespace="urn:Jalrator.Profit.Services")]
    public partial class FinishChunkedFileResponseBody {
    }

    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class FinishFileUploadRequest {
        [System.ServiceModel.MessageBodyMemberAttribute(Name="FinishFileUpload", Namespace="urn:Jalrator.Profit.Services", Order=0)]
        public FinishFileUploadRequestBody Body;
    }

    [System.Runtime.Serialization.DataContractAttribute(Namespace="urn:Jalrator.Profit.Services")]
    public partial class FinishFileUploadRequestBody {
        /// <summary>
        /// userToken comes last here at Order 5, after chunkedFileId and fileName, whereas the
        /// chunked-file bodies above keep it at Order 3; each body keeps its own sequence.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string environmentId;
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public string userId;
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=2)]
        public string password;
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=3)]
        public string chunkedFileId;
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=4)]
        public string fileName;
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=5)]
        public string userToken;
    }

    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class FinishFileUploadResponse {
        [System.ServiceModel.MessageBodyMemberAttribute(Name="FinishFileUploadResponse", Namespace="urn:Jalrator.Profit.Services", Order=0)]
        public FinishFileUploadResponseBody Body;
    }

    [System.Runtime.Serialization.DataContractAttribute(Namespace="urn:Jalrator.Profit.Services")]
    public partial class FinishFileUploadResponseBody {
        /// <summary>
        /// The only result is a string, left null when the element is missing.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string FinishFileUploadResult;
    }

    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class GetAllContactsRequest {
        [System.ServiceModel.MessageBodyMemberAttribute(Name="GetAllContacts", Namespace="urn:Jalrator.Profit.Services", Order=0)]
        public GetAllContactsRequestBody Body;
    }

    [System.Runtime.Serialization.DataContractAttribute(Namespace="urn:Jalrator.Profit.Services")]
    public partial class GetAllContactsRequestBody {
        /// <summary>
        /// Carries only the four authentication strings and no filter. GetBasicContacts and
        /// GetSomeContacts each add one string argument at Order 3 and move userToken to Order 4.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string environmentId;
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public string userId;
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=2)]
        public string password;
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=3)]
        public string userToken;
    }

    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class GetAllContactsResponse {
        [System.ServiceModel.MessageBodyMemberAttribute(Name="GetAllContactsResponse", Namespace="urn:Jalrator.Profit.Services", Order=0)]
        public GetAllContactsResponseBody Body;
    }

    [System.Runtime.Serialization.DataContractAttribute(Namespace="urn:Jalrator.Profit.Services")]
    public partial class GetAllContactsResponseBody {
        /// <summary>
        /// All contacts come back in one string rather than a typed list, so nothing in this type
        /// parses or validates its content.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string GetAllContactsResult;
    }

    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class GetBasicContactsRequest {
        [System.ServiceModel.MessageBodyMemberAttribute(Name="GetBasicContacts", Namespace="urn:Jalrator.Profit.Services", Order=0)]
        public GetBasicContactsRequestBody Body;
    }

    [System.Runtime.Serialization.DataContractAttribute(Namespace="urn:Jalrator.Profit.Services")]
    public partial class GetBasicContactsRequestBody {
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string environmentId;
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public string userId;
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=2)]
        public string password;
        /// <summary>
        /// emailAddresses takes the Order 3 slot that GetAllContacts gives to userToken.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=3)]
        public string emailAddresses;
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=4)]
        public string userToken;
    }

    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class GetBasicContactsResponse {
        [System.ServiceModel.MessageBodyMemberAttribute(Name="GetBasicContactsResponse", Namespace="urn:Jalrator.Profit.Services", Order=0)]
        public GetBasicContactsResponseBody Body;
    }

    [System.Runtime.Serialization.DataContractAttribute(Namespace="urn:Jalrator.Profit.Services")]
    public partial class GetBasicContactsResponseBody {
        /// <summary>
        /// Same single-string result as GetAllContacts, null when absent.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string GetBasicContactsResult;
    }

    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class GetNotificationHubTicketRequest {
        [System.ServiceModel.MessageBodyMemberAttribute(Name="GetNotificationHubTicket", Namespace="urn:Jalrator.Profit.Services", Order=0)]
        public GetNotificationHubTicketRequestBody Body;
    }

    [System.Runtime.Serialization.DataContractAttribute(Namespace="urn:Jalrator.Profit.Services")]
    public partial class GetNotificationHubTicketRequestBody {
        /// <summary>
        /// Only userToken and deviceKey are sent, with no environment, user or password fields.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string userToken;
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public string deviceKey;
    }

    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class GetNotificationHubTicketResponse {
        [System.ServiceModel.MessageBodyMemberAttribute(Name="GetNotificationHubTicketResponse", Namespace="urn:Jalrator.Profit.Services", Order=0)]
        public GetNotificationHubTicketResponseBody Body;
    }

    [System.Runtime.Serialization.DataContractAttribute(Namespace="urn:Jalrator.Profit.Services")]
    public partial class GetNotificationHubTicketResponseBody {
        /// <summary>
        /// The ticket comes back as a plain string, null if the element is absent.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string GetNotificationHubTicketResult;
    }

    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class GetSomeContactsRequest {
        [System.ServiceModel.MessageBodyMemberAttribute(Name="GetSomeContacts", Namespace="urn:Jalrator.Profit.Services", Order=0)]
        public GetSomeContactsRequestBody Body;
    }

    [System.Runtime.Serialization.DataContractAttribute(Namespace="urn:Jalrator.Profit.Services")]
    public partial class GetSomeContactsRequestBody {
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string environmentId;
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public string userId;
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=2)]
        public string password;
        /// <summary>
        /// emailHashesXML is an ordinary string member, so any markup inside it is escaped as text
        /// by the serializer rather than embedded as child elements.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=3)]
        public string emailHashesXML;
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=4)]
        public string userToken;
    }

    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class GetSomeContactsResponse {
        [System.ServiceModel.MessageBodyMemberAttribute(Name="GetSomeContactsResponse", Namespace="urn:Jalrator.Profit.Services", Order=0)]
        public GetSomeContactsResponseBody Body;
    }

    [System.Runtime.Serialization.DataContractAttribute(Namespace="urn:Jalrator.Profit.Services")]
    public partial class GetSomeContactsResponseBody {
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string GetSomeContactsResult;
    }

    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class GetSubjectTypesRequest {
        [System.ServiceModel.MessageBodyMemberAttribute(Name="GetSubjectTypes", Namespace="urn:Jalrator.Profit.Services", Order=0)]
        public GetSubjectTypesRequestBody Body;
    }

    [System.Runtime.Serialization.DataContractAttribute(Namespace="urn:Jalrator.Profit.Services")]
    public partial class GetSubjectTypesRequestBody {
        /// <summary>
        /// Same four authentication fields as GetAllContacts; the result comes back as one string
        /// in GetSubjectTypesResult.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string environmentId;
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public string userId;
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=2)]
        public string password;
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=3)]
        public string userToken;
    }

    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class GetSubjectTypesResponse {
        [System.ServiceModel.MessageBodyMemberAttribute(Name="GetSubjectTypesResponse", Namespace="urn:Jalrator.Profit.Services", Order=0)]
        public GetSubjectTypesResponseBody Body;
    }

    [System.Runtime.Serialization.DataContractAttribute(Namespace="urn:Jalrator.Profit.Services")]
    public partial class GetSubjectTypesResponseBody {
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string GetSubjectTypesResult;
    }

    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class GetVersionRequest {
        [System.ServiceModel.MessageBodyMemberAttribute(Name="GetVersion", Namespace="urn:Jalrator.Profit.Services", Order=0)]
        public GetVersionRequestBody Body;
    }

    [System.Runtime.Serialization.DataContractAttribute(Namespace="urn:Jalrator.Profit.Services")]
    public partial class GetVersionRequestBody {
        /// <summary>
        /// Requests a version with the four authentication strings and gets a string back, unlike
        /// ValidateVersion further down, which sends typed AssemblyVersionInfo items.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string environmentId;
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public string userId;
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=2)]
        public string password;
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=3)]
        public string userToken;
    }

    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class GetVersionResponse {
        [System.ServiceModel.MessageBodyMemberAttribute(Name="GetVersionResponse", Namespace="urn:Jalrator.Profit.Services", Order=0)]
        public GetVersionResponseBody Body;
    }

    [System.Runtime.Serialization.DataContractAttribute(Namespace="urn:Jalrator.Profit.Services")]
    public partial class GetVersionResponseBody {
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string GetVersionResult;
    }

    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class RefreshHashesRequest {
        [System.ServiceModel.MessageBodyMemberAttribute(Name="RefreshHashes", Namespace="urn:Jalrator.Profit.Services", Order=0)]
        public RefreshHashesRequestBody Body;
    }

    [System.Runtime.Serialization.DataContractAttribute(Namespace="urn:Jalrator.Profit.Services")]
    public partial class RefreshHashesRequestBody {
        /// <summary>
        /// RefreshHashes takes the same authentication strings and, with an empty response body,
        /// returns nothing to the caller.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string environmentId;
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public string userId;
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=2)]
        public string password;
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=3)]
        public string userToken;
    }

    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class RefreshHashesResponse {
        [System.ServiceModel.MessageBodyMemberAttribute(Name="RefreshHashesResponse", Namespace="urn:Jalrator.Profit.Services", Order=0)]
        public RefreshHashesResponseBody Body;
    }

    [System.Runtime.Serialization.DataContractAttribute(Namespace="urn:Jalrator.Profit.Services")]
    public partial class RefreshHashesResponseBody {
    }

    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class RemoveContactLinkRequest {
        [System.ServiceModel.MessageBodyMemberAttribute(Name="RemoveContactLink", Namespace="urn:Jalrator.Profit.Services", Order=0)]
        public RemoveContactLinkRequestBody Body;
    }

    [System.Runtime.Serialization.DataContractAttribute(Namespace="urn:Jalrator.Profit.Services")]
    public partial class RemoveContactLinkRequestBody {
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string environmentId;
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public string userId;
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=2)]
        public string password;
        /// <summary>
        /// id is the only field naming which link to remove. It is a plain string, so this type
        /// puts no constraint on its format.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=3)]
        public string id;
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=4)]
        public string userToken;
    }

    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class RemoveContactLinkResponse {
        /// <summary>
        /// Removing a link likewise returns only an empty body.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Name="RemoveContactLinkResponse", Namespace="urn:Jalrator.Profit.Services", Order=0)]
        public RemoveContactLinkResponseBody Body;
    }

    [System.Runtime.Serialization.DataContractAttribute(Namespace="urn:Jalrator.Profit.Services")]
    public partial class RemoveContactLinkResponseBody {
    }

    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class SaveAndCleanupChunkedFileRequest {
        [System.ServiceModel.MessageBodyMemberAttribute(Name="SaveAndCleanupChunkedFile", Namespace="urn:Jalrator.Profit.Services", Order=0)]
        public SaveAndCleanupChunkedFileRequestBody Body;
    }

    [System.Runtime.Serialization.DataContractAttribute(Namespace="urn:Jalrator.Profit.Services")]
    public partial class SaveAndCleanupChunkedFileRequestBody {
        /// <summary>
        /// This body authenticates with a single securityToken instead of the environment, user and
        /// password strings, the same token field UploadChunk uses.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string securityToken;
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public string chunkedFileId;
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=2)]
        public string fileType;
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=3)]
        public string systemId;
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=4)]
        public string fileId;
        /// <summary>
        /// containsSensitiveData lacks EmitDefaultValue=false, so false is always sent, while the
        /// string fields before it are dropped when null.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(Order=5)]
        public bool containsSensitiveData;
    }

    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class SaveAndCleanupChunkedFileResponse {
        [System.ServiceModel.MessageBodyMemberAttribute(Name="SaveAndCleanupChunkedFileResponse", Namespace="urn:Jalrator.Profit.Services", Order=0)]
        public SaveAndCleanupChunkedFileResponseBody Body;
    }

    [System.Runtime.Serialization.DataContractAttribute(Namespace="urn:Jalrator.Profit.Services")]
    public partial class SaveAndCleanupChunkedFileResponseBody {
    }

    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class SendSubjectRequest {
        [System.ServiceModel.MessageBodyMemberAttribute(Name="SendSubject", Namespace="urn:Jalrator.Profit.Services", Order=0)]
        public SendSubjectRequestBody Body;
    }

    [System.Runtime.Serialization.DataContractAttribute(Namespace="urn:Jalrator.Profit.Services")]
    public partial class SendSubjectRequestBody {
        /// <summary>
        /// SendSubject names the file by fileId and filename strings and authenticates with
        /// userToken alone at Order 4.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string fileId;
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public string filename;
        /// <summary>
        /// subjectTypeId is a long written even when 0, so a caller that never sets it sends 0
        /// rather than omitting the field.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(Order=2)]
        public long subjectTypeId;
        /// <summary>
        /// Sent as plain escaped text in the same way as emailHashesXML.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=3)]
        public string subjectPropsXml;
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=4)]
        public string userToken;
    }

    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class SendSubjectResponse {
        [System.ServiceModel.MessageBodyMemberAttribute(Name="SendSubjectResponse", Namespace="urn:Jalrator.Profit.Services", Order=0)]
        public SendSubjectResponseBody Body;
    }

    [System.Runtime.Serialization.DataContractAttribute(Namespace="urn:Jalrator.Profit.Services")]
    public partial class SendSubjectResponseBody {
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string SendSubjectResult;
    }

    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class UpdateFiscalReportRequest {
        [System.ServiceModel.MessageBodyMemberAttribute(Name="UpdateFiscalReport", Namespace="urn:Jalrator.Profit.Services", Order=0)]
        public UpdateFiscalReportRequestBody Body;
    }

    [System.Runtime.Serialization.DataContractAttribute(Namespace="urn:Jalrator.Profit.Services")]
    public partial class UpdateFiscalReportRequestBody {
        /// <summary>
        /// userToken leads this body at Order 0, followed by the chunked file id and a report guid
        /// passed as a string, not a Guid.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string userToken;
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public string chunkedFileId;
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=2)]
        public string reportGuid;
        /// <summary>
        /// close and save are both always serialized, so all four true/false combinations reach the
        /// service, and false, false is sent explicitly when neither is set.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(Order=3)]
        public bool close;
        [System.Runtime.Serialization.DataMemberAttribute(Order=4)]
        public bool save;
    }

    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class UpdateFiscalReportResponse {
        /// <summary>
        /// The fiscal report update also returns an empty body.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Name="UpdateFiscalReportResponse", Namespace="urn:Jalrator.Profit.Services", Order=0)]
        public UpdateFiscalReportResponseBody Body;
    }

    [System.Runtime.Serialization.DataContractAttribute(Namespace="urn:Jalrator.Profit.Services")]
    public partial class UpdateFiscalReportResponseBody {
    }

    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class UpdateSubjectAttachmentRequest {
        [System.ServiceModel.MessageBodyMemberAttribute(Name="UpdateSubjectAttachment", Namespace="urn:Jalrator.Profit.Services", Order=0)]
        public UpdateSubjectAttachmentRequestBody Body;
    }

    [System.Runtime.Serialization.DataContractAttribute(Namespace="urn:Jalrator.Profit.Services")]
    public partial class UpdateSubjectAttachmentRequestBody {
        /// <summary>
        /// subjectId is an int here while SendSubject takes a long subjectTypeId. As a value type
        /// it is always sent, so an unset id goes out as 0.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(Order=0)]
        public int subjectId;
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public string oldFileId;
        /// <summary>
        /// Both file ids are strings and are omitted when null, so leaving one unset sends only the
        /// other.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=2)]
        public string newFileId;
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=3)]
        public string userToken;
    }

    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class UpdateSubjectAttachmentResponse {
        [System.ServiceModel.MessageBodyMemberAttribute(Name="UpdateSubjectAttachmentResponse", Namespace="urn:Jalrator.Profit.Services", Order=0)]
        public UpdateSubjectAttachmentResponseBody Body;
    }

    [System.Runtime.Serialization.DataContractAttribute(Namespace="urn:Jalrator.Profit.Services")]
    public partial class UpdateSubjectAttachmentResponseBody {
    }

    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class UploadChunkRequest {
        [System.ServiceModel.MessageBodyMemberAttribute(Name="UploadChunk", Namespace="urn:Jalrator.Profit.Services", Order=0)]
        public UploadChunkRequestBody Body;
    }

    [System.Runtime.Serialization.DataContractAttribute(Namespace="urn:Jalrator.Profit.Services")]
    public partial class UploadChunkRequestBody {
        /// <summary>
        /// data comes first, then chunkedFileId and chunkSeqNo. Each chunk is its own request
        /// carrying its bytes as base64, so one message holds only that chunk.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public byte[] data;
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public string chunkedFileId;
        /// <summary>
        /// chunkSeqNo is always written, so a chunk numbered 0 still sends its number; nothing in
        /// this type checks the numbering base or gaps between sequence numbers.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(Order=2)]
        public int chunkSeqNo;
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=3)]
        public string securityToken;
    }

    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class UploadChunkResponse {
        /// <summary>
        /// An empty UploadChunkResponseBody gives no acknowledgement beyond the call returning.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Name="UploadChunkResponse", Namespace="urn:Jalrator.Profit.Services", Order=0)]
        public UploadChunkResponseBody Body;
    }

    [System.Runtime.Serialization.DataContractAttribute(Namespace="urn:Jalrator.Profit.Services")]
    public partial class UploadChunkResponseBody {
    }

    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class UploadFileRequest {
        [System.ServiceModel.MessageBodyMemberAttribute(Name="UploadFile", Namespace="urn:Jalrator.Profit.Services", Order=0)]
        public UploadFileRequestBody Body;
    }

    [System.Runtime.Serialization.DataContractAttribute(Namespace="urn:Jalrator.Profit.Services")]
    public partial class UploadFileRequestBody {
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string environmentId;
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public string userId;
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=2)]
        public string password;
        /// <summary>
        /// The whole file travels in one request. Base64 turns every 3 bytes into 4 characters, so
        /// a 3 MB file becomes about 4 MB of text in the message; a null array is omitted.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=3)]
        public byte[] data;
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=4)]
        public string fileName;
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=5)]
        public string userToken;
    }

    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class UploadFileResponse {
        [System.ServiceModel.MessageBodyMemberAttribute(Name="UploadFileResponse", Namespace="urn:Jalrator.Profit.Services", Order=0)]
        public UploadFileResponseBody Body;
    }

    [System.Runtime.Serialization.DataContractAttribute(Namespace="urn:Jalrator.Profit.Services")]
    public partial class UploadFileResponseBody {
        /// <summary>
        /// UploadFileResult is a single string, null if absent.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string UploadFileResult;
    }

    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class UploadFileInChunksRequest {
        [System.ServiceModel.MessageBodyMemberAttribute(Name="UploadFileInChunks", Namespace="urn:Jalrator.Profit.Services", Order=0)]
        public UploadFileInChunksRequestBody Body;
    }

    [System.Runtime.Serialization.DataContractAttribute(Namespace="urn:Jalrator.Profit.Services")]
    public partial class UploadFileInChunksRequestBody {
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string environmentId;
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public string userId;
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=2)]
        public string password;
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=3)]
        public string userToken;
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=4)]
        public string fileName;
        /// <summary>
        /// This body sends no file bytes, only fileName and chunkCount. As an int, chunkCount is
        /// always written, so 0 goes out if the caller leaves it unset.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(Order=5)]
        public int chunkCount;
    }

    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class UploadFileInChunksResponse {
        [System.ServiceModel.MessageBodyMemberAttribute(Name="UploadFileInChunksResponse", Namespace="urn:Jalrator.Profit.Services", Order=0)]
        public UploadFileInChunksResponseBody Body;
    }

    [System.Runtime.Serialization.DataContractAttribute(Namespace="urn:Jalrator.Profit.Services")]
    public partial class UploadFileInChunksResponseBody {
        /// <summary>
        /// The reply is a single string, null when the element is missing.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string UploadFileInChunksResult;
    }

    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class ValidateInSiteUrlRequest {
        [System.ServiceModel.MessageBodyMemberAttribute(Name="ValidateInSiteUrl", Namespace="urn:Jalrator.Profit.Services", Order=0)]
        public ValidateInSiteUrlRequestBody Body;
    }

    [System.Runtime.Serialization.DataContractAttribute(Namespace="urn:Jalrator.Profit.Services")]
    public partial class ValidateInSiteUrlRequestBody {
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string environmentId;
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public string userId;
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=2)]
        public string password;
        /// <summary>
        /// url is sent as a plain string, with no format check in this type.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=3)]
        public string url;
        /// <summary>
        /// startSession, a bool without EmitDefaultValue=false, is always written, so false is sent
        /// explicitly.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(Order=4)]
        public bool startSession;
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=5)]
        public string userToken;
    }

    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class ValidateInSiteUrlResponse {
        [System.ServiceModel.MessageBodyMemberAttribute(Name="ValidateInSiteUrlResponse", Namespace="urn:Jalrator.Profit.Services", Order=0)]
        public ValidateInSiteUrlResponseBody Body;
    }

    [System.Runtime.Serialization.DataContractAttribute(Namespace="urn:Jalrator.Profit.Services")]
    public partial class ValidateInSiteUrlResponseBody {
        /// <summary>
        /// The validation outcome arrives as one string, null if absent.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string ValidateInSiteUrlResult;
    }

    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class ValidateVersionRequest {
        /// <summary>
        /// ValidateVersion is the only operation here whose request and response carry data
        /// contract types instead of only strings and primitive values.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Name="ValidateVersion", Namespace="urn:Jalrator.Profit.Services", Order=0)]
        public ValidateVersionRequestBody Body;
    }

    [System.Runtime.Serialization.DataContractAttribute(Namespace="urn:Jalrator.Profit.Services")]
    public partial class ValidateVersionRequestBody {
        /// <summary>
        /// This body has no user credentials, only contextId and the array of assembly infos. A
        /// null clientInfos array is left out entirely, while an empty array is sent as an empty
        /// element.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string contextId;
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public AssemblyVersionInfo[] clientInfos;
    }

    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class ValidateVersionResponse {
        [System.ServiceModel.MessageBodyMemberAttribute(Name="ValidateVersionResponse", Namespace="urn:Jalrator.Profit.Services", Order=0)]
        public ValidateVersionResponseBody Body;
    }

    [System.Runtime.Serialization.DataContractAttribute(Namespace="urn:Jalrator.Profit.Services")]
    public partial class ValidateVersionResponseBody {
        /// <summary>
        /// The result is a VersionValidationResult object, null if the reply leaves the element
        /// out.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public VersionValidationResult ValidateVersionResult;
    }
}
