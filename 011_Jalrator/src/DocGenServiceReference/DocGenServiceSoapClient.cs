namespace Jalrator.DocGenServiceReference {
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class DocGenServiceSoapClient : System.ServiceModel.ClientBase<DocGenServiceReference.DocGenServiceSoap>, DocGenServiceReference.DocGenServiceSoap {

        public DocGenServiceSoapClient() {
        }

        public DocGenServiceSoapClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }

        public DocGenServiceSoapClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }

        public DocGenServiceSoapClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }

        public DocGenServiceSoapClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        DocGenServiceReference.GeneratePreviewResponse DocGenServiceReference.DocGenServiceSoap.GeneratePreview(DocGenServiceReference.GeneratePreviewRequest request) {
            return base.Channel.GeneratePreview(request);
        }

        public byte[] GeneratePreview(DocGenServiceReference.ProfitCredentials credentials, string documentId, byte[] data) {
            DocGenServiceReference.GeneratePreviewRequest inValue = new DocGenServiceReference.GeneratePreviewRequest();
            inValue.Body = new DocGenServiceReference.GeneratePreviewRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.documentId = documentId;
            inValue.Body.data = data;
            DocGenServiceReference.GeneratePreviewResponse retVal = ((DocGenServiceReference.DocGenServiceSoap)(this)).GeneratePreview(inValue);
            return retVal.Body.GeneratePreviewResult;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<DocGenServiceReference.GeneratePreviewResponse> DocGenServiceReference.DocGenServiceSoap.GeneratePreviewAsync(DocGenServiceReference.GeneratePreviewRequest request) {
            return base.Channel.GeneratePreviewAsync(request);
        }

        public System.Threading.Tasks.Task<DocGenServiceReference.GeneratePreviewResponse> GeneratePreviewAsync(DocGenServiceReference.ProfitCredentials credentials, string documentId, byte[] data) {
            DocGenServiceReference.GeneratePreviewRequest inValue = new DocGenServiceReference.GeneratePreviewRequest();
            inValue.Body = new DocGenServiceReference.GeneratePreviewRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.documentId = documentId;
            inValue.Body.data = data;
            return ((DocGenServiceReference.DocGenServiceSoap)(this)).GeneratePreviewAsync(inValue);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        DocGenServiceReference.GetDocumentDefinitionDataResponse DocGenServiceReference.DocGenServiceSoap.GetDocumentDefinitionData(DocGenServiceReference.GetDocumentDefinitionDataRequest request) {
            return base.Channel.GetDocumentDefinitionData(request);
        }

        public byte[] GetDocumentDefinitionData(DocGenServiceReference.ProfitCredentials credentials, string documentId) {
            DocGenServiceReference.GetDocumentDefinitionDataRequest inValue = new DocGenServiceReference.GetDocumentDefinitionDataRequest();
            inValue.Body = new DocGenServiceReference.GetDocumentDefinitionDataRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.documentId = documentId;
            DocGenServiceReference.GetDocumentDefinitionDataResponse retVal = ((DocGenServiceReference.DocGenServiceSoap)(this)).GetDocumentDefinitionData(inValue);
            return retVal.Body.GetDocumentDefinitionDataResult;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<DocGenServiceReference.GetDocumentDefinitionDataResponse> DocGenServiceReference.DocGenServiceSoap.GetDocumentDefinitionDataAsync(DocGenServiceReference.GetDocumentDefinitionDataRequest request) {
            return base.Channel.GetDocumentDefinitionDataAsync(request);
        }

        public System.Threading.Tasks.Task<DocGenServiceReference.GetDocumentDefinitionDataResponse> GetDocumentDefinitionDataAsync(DocGenServiceReference.ProfitCredentials credentials, string documentId) {
            DocGenServiceReference.GetDocumentDefinitionDataRequest inValue = new DocGenServiceReference.GetDocumentDefinitionDataRequest();
            inValue.Body = new DocGenServiceReference.GetDocumentDefinitionDataRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.documentId = documentId;
            return ((DocGenServiceReference.DocGenServiceSoap)(this)).GetDocumentDefinitionDataAsync(inValue);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        DocGenServiceReference.IsLockedAndAuthorizedDocumentResponse DocGenServiceReference.DocGenServiceSoap.IsLockedAndAuthorizedDocument(DocGenServiceReference.IsLockedAndAuthorizedDocumentRequest request) {
            return base.Channel.IsLockedAndAuthorizedDocument(request);
        }

        public bool IsLockedAndAuthorizedDocument(DocGenServiceReference.ProfitCredentials credentials, string documentId, bool isEditMode) {
            DocGenServiceReference.IsLockedAndAuthorizedDocumentRequest inValue = new DocGenServiceReference.IsLockedAndAuthorizedDocumentRequest();
            inValue.Body = new DocGenServiceReference.IsLockedAndAuthorizedDocumentRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.documentId = documentId;
            inValue.Body.isEditMode = isEditMode;
            DocGenServiceReference.IsLockedAndAuthorizedDocumentResponse retVal = ((DocGenServiceReference.DocGenServiceSoap)(this)).IsLockedAndAuthorizedDocument(inValue);
            return retVal.Body.IsLockedAndAuthorizedDocumentResult;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<DocGenServiceReference.IsLockedAndAuthorizedDocumentResponse> DocGenServiceReference.DocGenServiceSoap.IsLockedAndAuthorizedDocumentAsync(DocGenServiceReference.IsLockedAndAuthorizedDocumentRequest request) {
            return base.Channel.IsLockedAndAuthorizedDocumentAsync(request);
        }

        public System.Threading.Tasks.Task<DocGenServiceReference.IsLockedAndAuthorizedDocumentResponse> IsLockedAndAuthorizedDocumentAsync(DocGenServiceReference.ProfitCredentials credentials, string documentId, bool isEditMode) {
            DocGenServiceReference.IsLockedAndAuthorizedDocumentRequest inValue = new DocGenServiceReference.IsLockedAndAuthorizedDocumentRequest();
            inValue.Body = new DocGenServiceReference.IsLockedAndAuthorizedDocumentRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.documentId = documentId;
            inValue.Body.isEditMode = isEditMode;
            return ((DocGenServiceReference.DocGenServiceSoap)(this)).IsLockedAndAuthorizedDocumentAsync(inValue);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        DocGenServiceReference.ReleaseEditLockResponse DocGenServiceReference.DocGenServiceSoap.ReleaseEditLock(DocGenServiceReference.ReleaseEditLockRequest request) {
            return base.Channel.ReleaseEditLock(request);
        }

        public void ReleaseEditLock(DocGenServiceReference.ProfitCredentials credentials, string documentId) {
            DocGenServiceReference.ReleaseEditLockRequest inValue = new DocGenServiceReference.ReleaseEditLockRequest();
            inValue.Body = new DocGenServiceReference.ReleaseEditLockRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.documentId = documentId;
            ((DocGenServiceReference.DocGenServiceSoap)(this)).ReleaseEditLock(inValue);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<DocGenServiceReference.ReleaseEditLockResponse> DocGenServiceReference.DocGenServiceSoap.ReleaseEditLockAsync(DocGenServiceReference.ReleaseEditLockRequest request) {
            return base.Channel.ReleaseEditLockAsync(request);
        }

        public System.Threading.Tasks.Task<DocGenServiceReference.ReleaseEditLockResponse> ReleaseEditLockAsync(DocGenServiceReference.ProfitCredentials credentials, string documentId) {
            DocGenServiceReference.ReleaseEditLockRequest inValue = new DocGenServiceReference.ReleaseEditLockRequest();
            inValue.Body = new DocGenServiceReference.ReleaseEditLockRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.documentId = documentId;
            return ((DocGenServiceReference.DocGenServiceSoap)(this)).ReleaseEditLockAsync(inValue);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        DocGenServiceReference.SaveDocumentResponse DocGenServiceReference.DocGenServiceSoap.SaveDocument(DocGenServiceReference.SaveDocumentRequest request) {
            return base.Channel.SaveDocument(request);
        }

        public bool SaveDocument(DocGenServiceReference.ProfitCredentials credentials, string documentId, byte[] data) {
            DocGenServiceReference.SaveDocumentRequest inValue = new DocGenServiceReference.SaveDocumentRequest();
            inValue.Body = new DocGenServiceReference.SaveDocumentRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.documentId = documentId;
            inValue.Body.data = data;
            DocGenServiceReference.SaveDocumentResponse retVal = ((DocGenServiceReference.DocGenServiceSoap)(this)).SaveDocument(inValue);
            return retVal.Body.SaveDocumentResult;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<DocGenServiceReference.SaveDocumentResponse> DocGenServiceReference.DocGenServiceSoap.SaveDocumentAsync(DocGenServiceReference.SaveDocumentRequest request) {
            return base.Channel.SaveDocumentAsync(request);
        }

        public System.Threading.Tasks.Task<DocGenServiceReference.SaveDocumentResponse> SaveDocumentAsync(DocGenServiceReference.ProfitCredentials credentials, string documentId, byte[] data) {
            DocGenServiceReference.SaveDocumentRequest inValue = new DocGenServiceReference.SaveDocumentRequest();
            inValue.Body = new DocGenServiceReference.SaveDocumentRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.documentId = documentId;
            inValue.Body.data = data;
            return ((DocGenServiceReference.DocGenServiceSoap)(this)).SaveDocumentAsync(inValue);
        }
    }
}
