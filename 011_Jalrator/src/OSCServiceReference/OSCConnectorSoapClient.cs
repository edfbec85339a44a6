namespace Jalrator.OSCServiceReference {
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class OSCConnectorSoapClient : System.ServiceModel.ClientBase<OSCServiceReference.OSCConnectorSoap>, OSCServiceReference.OSCConnectorSoap {
        
        /// <summary>
        /// Initializes a new instance of the <see cref="OSCServiceReference.OSCConnectorSoapClient"/> class.
        /// </summary>
        public OSCConnectorSoapClient() {
        }

        public OSCConnectorSoapClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public OSCConnectorSoapClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public OSCConnectorSoapClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public OSCConnectorSoapClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        OSCServiceReference.CreateContactLinkResponse OSCServiceReference.OSCConnectorSoap.CreateContactLink(OSCServiceReference.CreateContactLinkRequest request) {
            return base.Channel.CreateContactLink(request);
        }
        
        public void CreateContactLink(string environmentId, string userId, string password, string contactEmailAddresses, string userToken) {
            OSCServiceReference.CreateContactLinkRequest inValue = new OSCServiceReference.CreateContactLinkRequest();
            inValue.Body = new OSCServiceReference.CreateContactLinkRequestBody();
            inValue.Body.environmentId = environmentId;
            inValue.Body.userId = userId;
            inValue.Body.password = password;
            inValue.Body.contactEmailAddresses = contactEmailAddresses;
            inValue.Body.userToken = userToken;
            ((OSCServiceReference.OSCConnectorSoap)(this)).CreateContactLink(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<OSCServiceReference.CreateContactLinkResponse> OSCServiceReference.OSCConnectorSoap.CreateContactLinkAsync(OSCServiceReference.CreateContactLinkRequest request) {
            return base.Channel.CreateContactLinkAsync(request);
        }
        
        public System.Threading.Tasks.Task<OSCServiceReference.CreateContactLinkResponse> CreateContactLinkAsync(string environmentId, string userId, string password, string contactEmailAddresses, string userToken) {
            OSCServiceReference.CreateContactLinkRequest inValue = new OSCServiceReference.CreateContactLinkRequest();
            inValue.Body = new OSCServiceReference.CreateContactLinkRequestBody();
            inValue.Body.environmentId = environmentId;
            inValue.Body.userId = userId;
            inValue.Body.password = password;
            inValue.Body.contactEmailAddresses = contactEmailAddresses;
            inValue.Body.userToken = userToken;
            return ((OSCServiceReference.OSCConnectorSoap)(this)).CreateContactLinkAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        OSCServiceReference.DeleteChunkedFileResponse OSCServiceReference.OSCConnectorSoap.DeleteChunkedFile(OSCServiceReference.DeleteChunkedFileRequest request) {
            return base.Channel.DeleteChunkedFile(request);
        }
        
        public void DeleteChunkedFile(string environmentId, string userId, string password, string userToken, string chunkedFileId) {
            OSCServiceReference.DeleteChunkedFileRequest inValue = new OSCServiceReference.DeleteChunkedFileRequest();
            inValue.Body = new OSCServiceReference.DeleteChunkedFileRequestBody();
            inValue.Body.environmentId = environmentId;
            inValue.Body.userId = userId;
            inValue.Body.password = password;
            inValue.Body.userToken = userToken;
            inValue.Body.chunkedFileId = chunkedFileId;
            ((OSCServiceReference.OSCConnectorSoap)(this)).DeleteChunkedFile(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<OSCServiceReference.DeleteChunkedFileResponse> OSCServiceReference.OSCConnectorSoap.DeleteChunkedFileAsync(OSCServiceReference.DeleteChunkedFileRequest request) {
            return base.Channel.DeleteChunkedFileAsync(request);
        }
        
        public System.Threading.Tasks.Task<OSCServiceReference.DeleteChunkedFileResponse> DeleteChunkedFileAsync(string environmentId, string userId, string password, string userToken, string chunkedFileId) {
            OSCServiceReference.DeleteChunkedFileRequest inValue = new OSCServiceReference.DeleteChunkedFileRequest();
            inValue.Body = new OSCServiceReference.DeleteChunkedFileRequestBody();
            inValue.Body.environmentId = environmentId;
            inValue.Body.userId = userId;
            inValue.Body.password = password;
            inValue.Body.userToken = userToken;
            inValue.Body.chunkedFileId = chunkedFileId;
            return ((OSCServiceReference.OSCConnectorSoap)(this)).DeleteChunkedFileAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        OSCServiceReference.FinishChunkedFileResponse OSCServiceReference.OSCConnectorSoap.FinishChunkedFile(OSCServiceReference.FinishChunkedFileRequest request) {
            return base.Channel.FinishChunkedFile(request);
        }
        
        public void FinishChunkedFile(string environmentId, string userId, string password, string userToken, string chunkedFileId) {
            OSCServiceReference.FinishChunkedFileRequest inValue = new OSCServiceReference.FinishChunkedFileRequest();
            inValue.Body = new OSCServiceReference.FinishChunkedFileRequestBody();
            inValue.Body.environmentId = environmentId;
            inValue.Body.userId = userId;
            inValue.Body.password = password;
            inValue.Body.userToken = userToken;
            inValue.Body.chunkedFileId = chunkedFileId;
            ((OSCServiceReference.OSCConnectorSoap)(this)).FinishChunkedFile(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<OSCServiceReference.FinishChunkedFileResponse> OSCServiceReference.OSCConnectorSoap.FinishChunkedFileAsync(OSCServiceReference.FinishChunkedFileRequest request) {
            return base.Channel.FinishChunkedFileAsync(request);
        }
        
        public System.Threading.Tasks.Task<OSCServiceReference.FinishChunkedFileResponse> FinishChunkedFileAsync(string environmentId, string userId, string password, string userToken, string chunkedFileId) {
            OSCServiceReference.FinishChunkedFileRequest inValue = new OSCServiceReference.FinishChunkedFileRequest();
            inValue.Body = new OSCServiceReference.FinishChunkedFileRequestBody();
            inValue.Body.environmentId = environmentId;
            inValue.Body.userId = userId;
            inValue.Body.password = password;
            inValue.Body.userToken = userToken;
            inValue.Body.chunkedFileId = chunkedFileId;
            return ((OSCServiceReference.OSCConnectorSoap)(this)).FinishChunkedFileAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        OSCServiceReference.FinishFileUploadResponse OSCServiceReference.OSCConnectorSoap.FinishFileUpload(OSCServiceReference.FinishFileUploadRequest request) {
            return base.Channel.FinishFileUpload(request);
        }
        
        public string FinishFileUpload(string environmentId, string userId, string password, string chunkedFileId, string fileName, string userToken) {
            OSCServiceReference.FinishFileUploadRequest inValue = new OSCServiceReference.FinishFileUploadRequest();
            inValue.Body = new OSCServiceReference.FinishFileUploadRequestBody();
            inValue.Body.environmentId = environmentId;
            inValue.Body.userId = userId;
            inValue.Body.password = password;
            inValue.Body.chunkedFileId = chunkedFileId;
            inValue.Body.fileName = fileName;
            inValue.Body.userToken = userToken;
            OSCServiceReference.FinishFileUploadResponse retVal = ((OSCServiceReference.OSCConnectorSoap)(this)).FinishFileUpload(inValue);
            return retVal.Body.FinishFileUploadResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<OSCServiceReference.FinishFileUploadResponse> OSCServiceReference.OSCConnectorSoap.FinishFileUploadAsync(OSCServiceReference.FinishFileUploadRequest request) {
            return base.Channel.FinishFileUploadAsync(request);
        }
        
        public System.Threading.Tasks.Task<OSCServiceReference.FinishFileUploadResponse> FinishFileUploadAsync(string environmentId, string userId, string password, string chunkedFileId, string fileName, string userToken) {
            OSCServiceReference.FinishFileUploadRequest inValue = new OSCServiceReference.FinishFileUploadRequest();
            inValue.Body = new OSCServiceReference.FinishFileUploadRequestBody();
            inValue.Body.environmentId = environmentId;
            inValue.Body.userId = userId;
            inValue.Body.password = password;
            inValue.Body.chunkedFileId = chunkedFileId;
            inValue.Body.fileName = fileName;
            inValue.Body.userToken = userToken;
            return ((OSCServiceReference.OSCConnectorSoap)(this)).FinishFileUploadAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        OSCServiceReference.GetAllContactsResponse OSCServiceReference.OSCConnectorSoap.GetAllContacts(OSCServiceReference.GetAllContactsRequest request) {
            return base.Channel.GetAllContacts(request);
        }
        
        public string GetAllContacts(string environmentId, string userId, string password, string userToken) {
            OSCServiceReference.GetAllContactsRequest inValue = new OSCServiceReference.GetAllContactsRequest();
            inValue.Body = new OSCServiceReference.GetAllContactsRequestBody();
            inValue.Body.environmentId = environmentId;
            inValue.Body.userId = userId;
            inValue.Body.password = password;
            inValue.Body.userToken = userToken;
            OSCServiceReference.GetAllContactsResponse retVal = ((OSCServiceReference.OSCConnectorSoap)(this)).GetAllContacts(inValue);
            return retVal.Body.GetAllContactsResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<OSCServiceReference.GetAllContactsResponse> OSCServiceReference.OSCConnectorSoap.GetAllContactsAsync(OSCServiceReference.GetAllContactsRequest request) {
            return base.Channel.GetAllContactsAsync(request);
        }
        
        public System.Threading.Tasks.Task<OSCServiceReference.GetAllContactsResponse> GetAllContactsAsync(string environmentId, string userId, string password, string userToken) {
            OSCServiceReference.GetAllContactsRequest inValue = new OSCServiceReference.GetAllContactsRequest();
            inValue.Body = new OSCServiceReference.GetAllContactsRequestBody();
            inValue.Body.environmentId = environmentId;
            inValue.Body.userId = userId;
            inValue.Body.password = password;
            inValue.Body.userToken = userToken;
            return ((OSCServiceReference.OSCConnectorSoap)(this)).GetAllContactsAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        OSCServiceReference.GetBasicContactsResponse OSCServiceReference.OSCConnectorSoap.GetBasicContacts(OSCServiceReference.GetBasicContactsRequest request) {
            return base.Channel.GetBasicContacts(request);
        }
        
        public string GetBasicContacts(string environmentId, string userId, string password, string emailAddresses, string userToken) {
            OSCServiceReference.GetBasicContactsRequest inValue = new OSCServiceReference.GetBasicContactsRequest();
            inValue.Body = new OSCServiceReference.GetBasicContactsRequestBody();
            inValue.Body.environmentId = environmentId;
            inValue.Body.userId = userId;
            inValue.Body.password = password;
            inValue.Body.emailAddresses = emailAddresses;
            inValue.Body.userToken = userToken;
            OSCServiceReference.GetBasicContactsResponse retVal = ((OSCServiceReference.OSCConnectorSoap)(this)).GetBasicContacts(inValue);
            return retVal.Body.GetBasicContactsResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<OSCServiceReference.GetBasicContactsResponse> OSCServiceReference.OSCConnectorSoap.GetBasicContactsAsync(OSCServiceReference.GetBasicContactsRequest request) {
            return base.Channel.GetBasicContactsAsync(request);
        }
        
        public System.Threading.Tasks.Task<OSCServiceReference.GetBasicContactsResponse> GetBasicContactsAsync(string environmentId, string userId, string password, string emailAddresses, string userToken) {
            OSCServiceReference.GetBasicContactsRequest inValue = new OSCServiceReference.GetBasicContactsRequest();
            inValue.Body = new OSCServiceReference.GetBasicContactsRequestBody();
            inValue.Body.environmentId = environmentId;
            inValue.Body.userId = userId;
            inValue.Body.password = password;
            inValue.Body.emailAddresses = emailAddresses;
            inValue.Body.userToken = userToken;
            return ((OSCServiceReference.OSCConnectorSoap)(this)).GetBasicContactsAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        OSCServiceReference.GetNotificationHubTicketResponse OSCServiceReference.OSCConnectorSoap.GetNotificationHubTicket(OSCServiceReference.GetNotificationHubTicketRequest request) {
            return base.Channel.GetNotificationHubTicket(request);
        }
        
        public string GetNotificationHubTicket(string userToken, string deviceKey) {
            OSCServiceReference.GetNotificationHubTicketRequest inValue = new OSCServiceReference.GetNotificationHubTicketRequest();
            inValue.Body = new OSCServiceReference.GetNotificationHubTicketRequestBody();
            inValue.Body.userToken = userToken;
            inValue.Body.deviceKey = deviceKey;
            OSCServiceReference.GetNotificationHubTicketResponse retVal = ((OSCServiceReference.OSCConnectorSoap)(this)).GetNotificationHubTicket(inValue);
            return retVal.Body.GetNotificationHubTicketResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<OSCServiceReference.GetNotificationHubTicketResponse> OSCServiceReference.OSCConnectorSoap.GetNotificationHubTicketAsync(OSCServiceReference.GetNotificationHubTicketRequest request) {
            return base.Channel.GetNotificationHubTicketAsync(request);
        }
        
        public System.Threading.Tasks.Task<OSCServiceReference.GetNotificationHubTicketResponse> GetNotificationHubTicketAsync(string userToken, string deviceKey) {
            OSCServiceReference.GetNotificationHubTicketRequest inValue = new OSCServiceReference.GetNotificationHubTicketRequest();
            inValue.Body = new OSCServiceReference.GetNotificationHubTicketRequestBody();
            inValue.Body.userToken = userToken;
            inValue.Body.deviceKey = deviceKey;
            return ((OSCServiceReference.OSCConnectorSoap)(this)).GetNotificationHubTicketAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        OSCServiceReference.GetSomeContactsResponse OSCServiceReference.OSCConnectorSoap.GetSomeContacts(OSCServiceReference.GetSomeContactsRequest request) {
            return base.Channel.GetSomeContacts(request);
        }
        
        public string GetSomeContacts(string environmentId, string userId, string password, string emailHashesXML, string userToken) {
            OSCServiceReference.GetSomeContactsRequest inValue = new OSCServiceReference.GetSomeContactsRequest();
            inValue.Body = new OSCServiceReference.GetSomeContactsRequestBody();
            inValue.Body.environmentId = environmentId;
            inValue.Body.userId = userId;
            inValue.Body.password = password;
            inValue.Body.emailHashesXML = emailHashesXML;
            inValue.Body.userToken = userToken;
            OSCServiceReference.GetSomeContactsResponse retVal = ((OSCServiceReference.OSCConnectorSoap)(this)).GetSomeContacts(inValue);
            return retVal.Body.GetSomeContactsResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<OSCServiceReference.GetSomeContactsResponse> OSCServiceReference.OSCConnectorSoap.GetSomeContactsAsync(OSCServiceReference.GetSomeContactsRequest request) {
            return base.Channel.GetSomeContactsAsync(request);
        }
        
        public System.Threading.Tasks.Task<OSCServiceReference.GetSomeContactsResponse> GetSomeContactsAsync(string environmentId, string userId, string password, string emailHashesXML, string userToken) {
            OSCServiceReference.GetSomeContactsRequest inValue = new OSCServiceReference.GetSomeContactsRequest();
            inValue.Body = new OSCServiceReference.GetSomeContactsRequestBody();
            inValue.Body.environmentId = environmentId;
            inValue.Body.userId = userId;
            inValue.Body.password = password;
            inValue.Body.emailHashesXML = emailHashesXML;
            inValue.Body.userToken = userToken;
            return ((OSCServiceReference.OSCConnectorSoap)(this)).GetSomeContactsAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        OSCServiceReference.GetSubjectTypesResponse OSCServiceReference.OSCConnectorSoap.GetSubjectTypes(OSCServiceReference.GetSubjectTypesRequest request) {
            return base.Channel.GetSubjectTypes(request);
        }
        
        public string GetSubjectTypes(string environmentId, string userId, string password, string userToken) {
            OSCServiceReference.GetSubjectTypesRequest inValue = new OSCServiceReference.GetSubjectTypesRequest();
            inValue.Body = new OSCServiceReference.GetSubjectTypesRequestBody();
            inValue.Body.environmentId = environmentId;
            inValue.Body.userId = userId;
            inValue.Body.password = password;
            inValue.Body.userToken = userToken;
            OSCServiceReference.GetSubjectTypesResponse retVal = ((OSCServiceReference.OSCConnectorSoap)(this)).GetSubjectTypes(inValue);
            return retVal.Body.GetSubjectTypesResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<OSCServiceReference.GetSubjectTypesResponse> OSCServiceReference.OSCConnectorSoap.GetSubjectTypesAsync(OSCServiceReference.GetSubjectTypesRequest request) {
            return base.Channel.GetSubjectTypesAsync(request);
        }
        
        public System.Threading.Tasks.Task<OSCServiceReference.GetSubjectTypesResponse> GetSubjectTypesAsync(string environmentId, string userId, string password, string userToken) {
            OSCServiceReference.GetSubjectTypesRequest inValue = new OSCServiceReference.GetSubjectTypesRequest();
            inValue.Body = new OSCServiceReference.GetSubjectTypesRequestBody();
            inValue.Body.environmentId = environmentId;
            inValue.Body.userId = userId;
            inValue.Body.password = password;
            inValue.Body.userToken = userToken;
            return ((OSCServiceReference.OSCConnectorSoap)(this)).GetSubjectTypesAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        OSCServiceReference.GetVersionResponse OSCServiceReference.OSCConnectorSoap.GetVersion(OSCServiceReference.GetVersionRequest request) {
            return base.Channel.GetVersion(request);
        }
        
        public string GetVersion(string environmentId, string userId, string password, string userToken) {
            OSCServiceReference.GetVersionRequest inValue = new OSCServiceReference.GetVersionRequest();
            inValue.Body = new OSCServiceReference.GetVersionRequestBody();
            inValue.Body.environmentId = environmentId;
            inValue.Body.userId = userId;
            inValue.Body.password = password;
            inValue.Body.userToken = userToken;
            OSCServiceReference.GetVersionResponse retVal = ((OSCServiceReference.OSCConnectorSoap)(this)).GetVersion(inValue);
            return retVal.Body.GetVersionResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<OSCServiceReference.GetVersionResponse> OSCServiceReference.OSCConnectorSoap.GetVersionAsync(OSCServiceReference.GetVersionRequest request) {
            return base.Channel.GetVersionAsync(request);
        }
        
        public System.Threading.Tasks.Task<OSCServiceReference.GetVersionResponse> GetVersionAsync(string environmentId, string userId, string password, string userToken) {
            OSCServiceReference.GetVersionRequest inValue = new OSCServiceReference.GetVersionRequest();
            inValue.Body = new OSCServiceReference.GetVersionRequestBody();
            inValue.Body.environmentId = environmentId;
            inValue.Body.userId = userId;
            inValue.Body.password = password;
            inValue.Body.userToken = userToken;
            return ((OSCServiceReference.OSCConnectorSoap)(this)).GetVersionAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        OSCServiceReference.RefreshHashesResponse OSCServiceReference.OSCConnectorSoap.RefreshHashes(OSCServiceReference.RefreshHashesRequest request) {
            return base.Channel.RefreshHashes(request);
        }
        
        public void RefreshHashes(string environmentId, string userId, string password, string userToken) {
            OSCServiceReference.RefreshHashesRequest inValue = new OSCServiceReference.RefreshHashesRequest();
            inValue.Body = new OSCServiceReference.RefreshHashesRequestBody();
            inValue.Body.environmentId = environmentId;
            inValue.Body.userId = userId;
            inValue.Body.password = password;
            inValue.Body.userToken = userToken;
            ((OSCServiceReference.OSCConnectorSoap)(this)).RefreshHashes(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<OSCServiceReference.RefreshHashesResponse> OSCServiceReference.OSCConnectorSoap.RefreshHashesAsync(OSCServiceReference.RefreshHashesRequest request) {
            return base.Channel.RefreshHashesAsync(request);
        }
        
        public System.Threading.Tasks.Task<OSCServiceReference.RefreshHashesResponse> RefreshHashesAsync(string environmentId, string userId, string password, string userToken) {
            OSCServiceReference.RefreshHashesRequest inValue = new OSCServiceReference.RefreshHashesRequest();
            inValue.Body = new OSCServiceReference.RefreshHashesRequestBody();
            inValue.Body.environmentId = environmentId;
            inValue.Body.userId = userId;
            inValue.Body.password = password;
            inValue.Body.userToken = userToken;
            return ((OSCServiceReference.OSCConnectorSoap)(this)).RefreshHashesAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        OSCServiceReference.RemoveContactLinkResponse OSCServiceReference.OSCConnectorSoap.RemoveContactLink(OSCServiceReference.RemoveContactLinkRequest request) {
            return base.Channel.RemoveContactLink(request);
        }
        
        public void RemoveContactLink(string environmentId, string userId, string password, string id, string userToken) {
            OSCServiceReference.RemoveContactLinkRequest inValue = new OSCServiceReference.RemoveContactLinkRequest();
            inValue.Body = new OSCServiceReference.RemoveContactLinkRequestBody();
            inValue.Body.environmentId = environmentId;
            inValue.Body.userId = userId;
            inValue.Body.password = password;
            inValue.Body.id = id;
            inValue.Body.userToken = userToken;
            ((OSCServiceReference.OSCConnectorSoap)(this)).RemoveContactLink(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<OSCServiceReference.RemoveContactLinkResponse> OSCServiceReference.OSCConnectorSoap.RemoveContactLinkAsync(OSCServiceReference.RemoveContactLinkRequest request) {
            return base.Channel.RemoveContactLinkAsync(request);
        }
        
        public System.Threading.Tasks.Task<OSCServiceReference.RemoveContactLinkResponse> RemoveContactLinkAsync(string environmentId, string userId, string password, string id, string userToken) {
            OSCServiceReference.RemoveContactLinkRequest inValue = new OSCServiceReference.RemoveContactLinkRequest();
            inValue.Body = new OSCServiceReference.RemoveContactLinkRequestBody();
            inValue.Body.environmentId = environmentId;
            inValue.Body.userId = userId;
            inValue.Body.password = password;
            inValue.Body.id = id;
            inValue.Body.userToken = userToken;
            return ((OSCServiceReference.OSCConnectorSoap)(this)).RemoveContactLinkAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        OSCServiceReference.SaveAndCleanupChunkedFileResponse OSCServiceReference.OSCConnectorSoap.SaveAndCleanupChunkedFile(OSCServiceReference.SaveAndCleanupChunkedFileRequest request) {
            return base.Channel.SaveAndCleanupChunkedFile(request);
        }
        
        public void SaveAndCleanupChunkedFile(string securityToken, string chunkedFileId, string fileType, string systemId, string fileId, bool containsSensitiveData) {
            OSCServiceReference.SaveAndCleanupChunkedFileRequest inValue = new OSCServiceReference.SaveAndCleanupChunkedFileRequest();
            inValue.Body = new OSCServiceReference.SaveAndCleanupChunkedFileRequestBody();
            inValue.Body.securityToken = securityToken;
            inValue.Body.chunkedFileId = chunkedFileId;
            inValue.Body.fileType = fileType;
            inValue.Body.systemId = systemId;
            inValue.Body.fileId = fileId;
            inValue.Body.containsSensitiveData = containsSensitiveData;
            ((OSCServiceReference.OSCConnectorSoap)(this)).SaveAndCleanupChunkedFile(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<OSCServiceReference.SaveAndCleanupChunkedFileResponse> OSCServiceReference.OSCConnectorSoap.SaveAndCleanupChunkedFileAsync(OSCServiceReference.SaveAndCleanupChunkedFileRequest request) {
            return base.Channel.SaveAndCleanupChunkedFileAsync(request);
        }
        
        public System.Threading.Tasks.Task<OSCServiceReference.SaveAndCleanupChunkedFileResponse> SaveAndCleanupChunkedFileAsync(string securityToken, string chunkedFileId, string fileType, string systemId, string fileId, bool containsSensitiveData) {
            OSCServiceReference.SaveAndCleanupChunkedFileRequest inValue = new OSCServiceReference.SaveAndCleanupChunkedFileRequest();
            inValue.Body = new OSCServiceReference.SaveAndCleanupChunkedFileRequestBody();
            inValue.Body.securityToken = securityToken;
            inValue.Body.chunkedFileId = chunkedFileId;
            inValue.Body.fileType = fileType;
            inValue.Body.systemId = systemId;
            inValue.Body.fileId = fileId;
            inValue.Body.containsSensitiveData = containsSensitiveData;
            return ((OSCServiceReference.OSCConnectorSoap)(this)).SaveAndCleanupChunkedFileAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        OSCServiceReference.SendSubjectResponse OSCServiceReference.OSCConnectorSoap.SendSubject(OSCServiceReference.SendSubjectRequest request) {
            return base.Channel.SendSubject(request);
        }
        
        public string SendSubject(string fileId, string filename, long subjectTypeId, string subjectPropsXml, string userToken) {
            OSCServiceReference.SendSubjectRequest inValue = new OSCServiceReference.SendSubjectRequest();
            inValue.Body = new OSCServiceReference.SendSubjectRequestBody();
            inValue.Body.fileId = fileId;
            inValue.Body.filename = filename;
            inValue.Body.subjectTypeId = subjectTypeId;
            inValue.Body.subjectPropsXml = subjectPropsXml;
            inValue.Body.userToken = userToken;
            OSCServiceReference.SendSubjectResponse retVal = ((OSCServiceReference.OSCConnectorSoap)(this)).SendSubject(inValue);
            return retVal.Body.SendSubjectResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<OSCServiceReference.SendSubjectResponse> OSCServiceReference.OSCConnectorSoap.SendSubjectAsync(OSCServiceReference.SendSubjectRequest request) {
            return base.Channel.SendSubjectAsync(request);
        }
        
        public System.Threading.Tasks.Task<OSCServiceReference.SendSubjectResponse> SendSubjectAsync(string fileId, string filename, long subjectTypeId, string subjectPropsXml, string userToken) {
            OSCServiceReference.SendSubjectRequest inValue = new OSCServiceReference.SendSubjectRequest();
            inValue.Body = new OSCServiceReference.SendSubjectRequestBody();
            inValue.Body.fileId = fileId;
            inValue.Body.filename = filename;
            inValue.Body.subjectTypeId = subjectTypeId;
            inValue.Body.subjectPropsXml = subjectPropsXml;
            inValue.Body.userToken = userToken;
            return ((OSCServiceReference.OSCConnectorSoap)(this)).SendSubjectAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        OSCServiceReference.UpdateFiscalReportResponse OSCServiceReference.OSCConnectorSoap.UpdateFiscalReport(OSCServiceReference.UpdateFiscalReportRequest request) {
            return base.Channel.UpdateFiscalReport(request);
        }
        
        public void UpdateFiscalReport(string userToken, string chunkedFileId, string reportGuid, bool close, bool save) {
            OSCServiceReference.UpdateFiscalReportRequest inValue = new OSCServiceReference.UpdateFiscalReportRequest();
            inValue.Body = new OSCServiceReference.UpdateFiscalReportRequestBody();
            inValue.Body.userToken = userToken;
            inValue.Body.chunkedFileId = chunkedFileId;
            inValue.Body.reportGuid = reportGuid;
            inValue.Body.close = close;
            inValue.Body.save = save;
            ((OSCServiceReference.OSCConnectorSoap)(this)).UpdateFiscalReport(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<OSCServiceReference.UpdateFiscalReportResponse> OSCServiceReference.OSCConnectorSoap.UpdateFiscalReportAsync(OSCServiceReference.UpdateFiscalReportRequest request) {
            return base.Channel.UpdateFiscalReportAsync(request);
        }
        
        public System.Threading.Tasks.Task<OSCServiceReference.UpdateFiscalReportResponse> UpdateFiscalReportAsync(string userToken, string chunkedFileId, string reportGuid, bool close, bool save) {
            OSCServiceReference.UpdateFiscalReportRequest inValue = new OSCServiceReference.UpdateFiscalReportRequest();
            inValue.Body = new OSCServiceReference.UpdateFiscalReportRequestBody();
            inValue.Body.userToken = userToken;
            inValue.Body.chunkedFileId = chunkedFileId;
            inValue.Body.reportGuid = reportGuid;
            inValue.Body.close = close;
            inValue.Body.save = save;
            return ((OSCServiceReference.OSCConnectorSoap)(this)).UpdateFiscalReportAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        OSCServiceReference.UpdateSubjectAttachmentResponse OSCServiceReference.OSCConnectorSoap.UpdateSubjectAttachment(OSCServiceReference.UpdateSubjectAttachmentRequest request) {
            return base.Channel.UpdateSubjectAttachment(request);
        }
        
        public void UpdateSubjectAttachment(int subjectId, string oldFileId, string newFileId, string userToken) {
            OSCServiceReference.UpdateSubjectAttachmentRequest inValue = new OSCServiceReference.UpdateSubjectAttachmentRequest();
            inValue.Body = new OSCServiceReference.UpdateSubjectAttachmentRequestBody();
            inValue.Body.subjectId = subjectId;
            inValue.Body.oldFileId = oldFileId;
            inValue.Body.newFileId = newFileId;
            inValue.Body.userToken = userToken;
            ((OSCServiceReference.OSCConnectorSoap)(this)).UpdateSubjectAttachment(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<OSCServiceReference.UpdateSubjectAttachmentResponse> OSCServiceReference.OSCConnectorSoap.UpdateSubjectAttachmentAsync(OSCServiceReference.UpdateSubjectAttachmentRequest request) {
            return base.Channel.UpdateSubjectAttachmentAsync(request);
        }
        
        public System.Threading.Tasks.Task<OSCServiceReference.UpdateSubjectAttachmentResponse> UpdateSubjectAttachmentAsync(int subjectId, string oldFileId, string newFileId, string userToken) {
            OSCServiceReference.UpdateSubjectAttachmentRequest inValue = new OSCServiceReference.UpdateSubjectAttachmentRequest();
            inValue.Body = new OSCServiceReference.UpdateSubjectAttachmentRequestBody();
            inValue.Body.subjectId = subjectId;
            inValue.Body.oldFileId = oldFileId;
            inValue.Body.newFileId = newFileId;
            inValue.Body.userToken = userToken;
            return ((OSCServiceReference.OSCConnectorSoap)(this)).UpdateSubjectAttachmentAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        OSCServiceReference.UploadChunkResponse OSCServiceReference.OSCConnectorSoap.UploadChunk(OSCServiceReference.UploadChunkRequest request) {
            return base.Channel.UploadChunk(request);
        }
        
        public void UploadChunk(byte[] data, string chunkedFileId, int chunkSeqNo, string securityToken) {
            OSCServiceReference.UploadChunkRequest inValue = new OSCServiceReference.UploadChunkRequest();
            inValue.Body = new OSCServiceReference.UploadChunkRequestBody();
            inValue.Body.data = data;
            inValue.Body.chunkedFileId = chunkedFileId;
            inValue.Body.chunkSeqNo = chunkSeqNo;
            inValue.Body.securityToken = securityToken;
            ((OSCServiceReference.OSCConnectorSoap)(this)).UploadChunk(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<OSCServiceReference.UploadChunkResponse> OSCServiceReference.OSCConnectorSoap.UploadChunkAsync(OSCServiceReference.UploadChunkRequest request) {
            return base.Channel.UploadChunkAsync(request);
        }
        
        public System.Threading.Tasks.Task<OSCServiceReference.UploadChunkResponse> UploadChunkAsync(byte[] data, string chunkedFileId, int chunkSeqNo, string securityToken) {
            OSCServiceReference.UploadChunkRequest inValue = new OSCServiceReference.UploadChunkRequest();
            inValue.Body = new OSCServiceReference.UploadChunkRequestBody();
            inValue.Body.data = data;
            inValue.Body.chunkedFileId = chunkedFileId;
            inValue.Body.chunkSeqNo = chunkSeqNo;
            inValue.Body.securityToken = securityToken;
            return ((OSCServiceReference.OSCConnectorSoap)(this)).UploadChunkAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        OSCServiceReference.UploadFileResponse OSCServiceReference.OSCConnectorSoap.UploadFile(OSCServiceReference.UploadFileRequest request) {
            return base.Channel.UploadFile(request);
        }
        
        public string UploadFile(string environmentId, string userId, string password, byte[] data, string fileName, string userToken) {
            OSCServiceReference.UploadFileRequest inValue = new OSCServiceReference.UploadFileRequest();
            inValue.Body = new OSCServiceReference.UploadFileRequestBody();
            inValue.Body.environmentId = environmentId;
            inValue.Body.userId = userId;
            inValue.Body.password = password;
            inValue.Body.data = data;
            inValue.Body.fileName = fileName;
            inValue.Body.userToken = userToken;
            OSCServiceReference.UploadFileResponse retVal = ((OSCServiceReference.OSCConnectorSoap)(this)).UploadFile(inValue);
            return retVal.Body.UploadFileResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<OSCServiceReference.UploadFileResponse> OSCServiceReference.OSCConnectorSoap.UploadFileAsync(OSCServiceReference.UploadFileRequest request) {
            return base.Channel.UploadFileAsync(request);
        }
        
        public System.Threading.Tasks.Task<OSCServiceReference.UploadFileResponse> UploadFileAsync(string environmentId, string userId, string password, byte[] data, string fileName, string userToken) {
            OSCServiceReference.UploadFileRequest inValue = new OSCServiceReference.UploadFileRequest();
            inValue.Body = new OSCServiceReference.UploadFileRequestBody();
            inValue.Body.environmentId = environmentId;
            inValue.Body.userId = userId;
            inValue.Body.password = password;
            inValue.Body.data = data;
            inValue.Body.fileName = fileName;
            inValue.Body.userToken = userToken;
            return ((OSCServiceReference.OSCConnectorSoap)(this)).UploadFileAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        OSCServiceReference.UploadFileInChunksResponse OSCServiceReference.OSCConnectorSoap.UploadFileInChunks(OSCServiceReference.UploadFileInChunksRequest request) {
            return base.Channel.UploadFileInChunks(request);
        }
        
        public string UploadFileInChunks(string environmentId, string userId, string password, string userToken, string fileName, int chunkCount) {
            OSCServiceReference.UploadFileInChunksRequest inValue = new OSCServiceReference.UploadFileInChunksRequest();
            inValue.Body = new OSCServiceReference.UploadFileInChunksRequestBody();
            inValue.Body.environmentId = environmentId;
            inValue.Body.userId = userId;
            inValue.Body.password = password;
            inValue.Body.userToken = userToken;
            inValue.Body.fileName = fileName;
            inValue.Body.chunkCount = chunkCount;
            OSCServiceReference.UploadFileInChunksResponse retVal = ((OSCServiceReference.OSCConnectorSoap)(this)).UploadFileInChunks(inValue);
            return retVal.Body.UploadFileInChunksResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<OSCServiceReference.UploadFileInChunksResponse> OSCServiceReference.OSCConnectorSoap.UploadFileInChunksAsync(OSCServiceReference.UploadFileInChunksRequest request) {
            return base.Channel.UploadFileInChunksAsync(request);
        }
        
        public System.Threading.Tasks.Task<OSCServiceReference.UploadFileInChunksResponse> UploadFileInChunksAsync(string environmentId, string userId, string password, string userToken, string fileName, int chunkCount) {
            OSCServiceReference.UploadFileInChunksRequest inValue = new OSCServiceReference.UploadFileInChunksRequest();
            inValue.Body = new OSCServiceReference.UploadFileInChunksRequestBody();
            inValue.Body.environmentId = environmentId;
            inValue.Body.userId = userId;
            inValue.Body.password = password;
            inValue.Body.userToken = userToken;
            inValue.Body.fileName = fileName;
            inValue.Body.chunkCount = chunkCount;
            return ((OSCServiceReference.OSCConnectorSoap)(this)).UploadFileInChunksAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        OSCServiceReference.ValidateInSiteUrlResponse OSCServiceReference.OSCConnectorSoap.ValidateInSiteUrl(OSCServiceReference.ValidateInSiteUrlRequest request) {
            return base.Channel.ValidateInSiteUrl(request);
        }
        
        public string ValidateInSiteUrl(string environmentId, string userId, string password, string url, bool startSession, string userToken) {
            OSCServiceReference.ValidateInSiteUrlRequest inValue = new OSCServiceReference.ValidateInSiteUrlRequest();
            inValue.Body = new OSCServiceReference.ValidateInSiteUrlRequestBody();
            inValue.Body.environmentId = environmentId;
            inValue.Body.userId = userId;
            inValue.Body.password = password;
            inValue.Body.url = url;
            inValue.Body.startSession = startSession;
            inValue.Body.userToken = userToken;
            OSCServiceReference.ValidateInSiteUrlResponse retVal = ((OSCServiceReference.OSCConnectorSoap)(this)).ValidateInSiteUrl(inValue);
            return retVal.Body.ValidateInSiteUrlResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<OSCServiceReference.ValidateInSiteUrlResponse> OSCServiceReference.OSCConnectorSoap.ValidateInSiteUrlAsync(OSCServiceReference.ValidateInSiteUrlRequest request) {
            return base.Channel.ValidateInSiteUrlAsync(request);
        }
        
        public System.Threading.Tasks.Task<OSCServiceReference.ValidateInSiteUrlResponse> ValidateInSiteUrlAsync(string environmentId, string userId, string password, string url, bool startSession, string userToken) {
            OSCServiceReference.ValidateInSiteUrlRequest inValue = new OSCServiceReference.ValidateInSiteUrlRequest();
            inValue.Body = new OSCServiceReference.ValidateInSiteUrlRequestBody();
            inValue.Body.environmentId = environmentId;
            inValue.Body.userId = userId;
            inValue.Body.password = password;
            inValue.Body.url = url;
            inValue.Body.startSession = startSession;
            inValue.Body.userToken = userToken;
            return ((OSCServiceReference.OSCConnectorSoap)(this)).ValidateInSiteUrlAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        OSCServiceReference.ValidateVersionResponse OSCServiceReference.OSCConnectorSoap.ValidateVersion(OSCServiceReference.ValidateVersionRequest request) {
            return base.Channel.ValidateVersion(request);
        }
        
        public OSCServiceReference.VersionValidationResult ValidateVersion(string contextId, OSCServiceReference.AssemblyVersionInfo[] clientInfos) {
            OSCServiceReference.ValidateVersionRequest inValue = new OSCServiceReference.ValidateVersionRequest();
            inValue.Body = new OSCServiceReference.ValidateVersionRequestBody();
            inValue.Body.contextId = contextId;
            inValue.Body.clientInfos = clientInfos;
            OSCServiceReference.ValidateVersionResponse retVal = ((OSCServiceReference.OSCConnectorSoap)(this)).ValidateVersion(inValue);
            return retVal.Body.ValidateVersionResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<OSCServiceReference.ValidateVersionResponse> OSCServiceReference.OSCConnectorSoap.ValidateVersionAsync(OSCServiceReference.ValidateVersionRequest request) {
            return base.Channel.ValidateVersionAsync(request);
        }
        
        public System.Threading.Tasks.Task<OSCServiceReference.ValidateVersionResponse> ValidateVersionAsync(string contextId, OSCServiceReference.AssemblyVersionInfo[] clientInfos) {
            OSCServiceReference.ValidateVersionRequest inValue = new OSCServiceReference.ValidateVersionRequest();
            inValue.Body = new OSCServiceReference.ValidateVersionRequestBody();
            inValue.Body.contextId = contextId;
            inValue.Body.clientInfos = clientInfos;
            return ((OSCServiceReference.OSCConnectorSoap)(this)).ValidateVersionAsync(inValue);
        }
    }
}
