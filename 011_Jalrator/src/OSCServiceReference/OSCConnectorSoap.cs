namespace Jalrator.OSCServiceReference {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="urn:Jalrator.Profit.Services", ConfigurationName="OSCServiceReference.OSCConnectorSoap")]
    public interface OSCConnectorSoap {
        
        // CODEGEN: Generating message contract since the operation CreateContactLink is neither RPC nor document wrapped.
        [System.ServiceModel.OperationContractAttribute(Action="urn:Jalrator.Profit.Services/CreateContactLink", ReplyAction="*")]
        Jalrator.OSCServiceReference.CreateContactLinkResponse CreateContactLink(Jalrator.OSCServiceReference.CreateContactLinkRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="urn:Jalrator.Profit.Services/CreateContactLink", ReplyAction="*")]
        System.Threading.Tasks.Task<Jalrator.OSCServiceReference.CreateContactLinkResponse> CreateContactLinkAsync(Jalrator.OSCServiceReference.CreateContactLinkRequest request);
        
        // CODEGEN: Generating message contract since the operation DeleteChunkedFile is neither RPC nor document wrapped.
        [System.ServiceModel.OperationContractAttribute(Action="urn:Jalrator.Profit.Services/DeleteChunkedFile", ReplyAction="*")]
        Jalrator.OSCServiceReference.DeleteChunkedFileResponse DeleteChunkedFile(Jalrator.OSCServiceReference.DeleteChunkedFileRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="urn:Jalrator.Profit.Services/DeleteChunkedFile", ReplyAction="*")]
        System.Threading.Tasks.Task<Jalrator.OSCServiceReference.DeleteChunkedFileResponse> DeleteChunkedFileAsync(Jalrator.OSCServiceReference.DeleteChunkedFileRequest request);
        
        // CODEGEN: Generating message contract since the operation FinishChunkedFile is neither RPC nor document wrapped.
        [System.ServiceModel.OperationContractAttribute(Action="urn:Jalrator.Profit.Services/FinishChunkedFile", ReplyAction="*")]
        Jalrator.OSCServiceReference.FinishChunkedFileResponse FinishChunkedFile(Jalrator.OSCServiceReference.FinishChunkedFileRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="urn:Jalrator.Profit.Services/FinishChunkedFile", ReplyAction="*")]
        System.Threading.Tasks.Task<Jalrator.OSCServiceReference.FinishChunkedFileResponse> FinishChunkedFileAsync(Jalrator.OSCServiceReference.FinishChunkedFileRequest request);
        
        // CODEGEN: Generating message contract since the operation FinishFileUpload is neither RPC nor document wrapped.
        [System.ServiceModel.OperationContractAttribute(Action="urn:Jalrator.Profit.Services/FinishFileUpload", ReplyAction="*")]
        Jalrator.OSCServiceReference.FinishFileUploadResponse FinishFileUpload(Jalrator.OSCServiceReference.FinishFileUploadRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="urn:Jalrator.Profit.Services/FinishFileUpload", ReplyAction="*")]
        System.Threading.Tasks.Task<Jalrator.OSCServiceReference.FinishFileUploadResponse> FinishFileUploadAsync(Jalrator.OSCServiceReference.FinishFileUploadRequest request);
        
        // CODEGEN: Generating message contract since the operation GetAllContacts is neither RPC nor document wrapped.
        [System.ServiceModel.OperationContractAttribute(Action="urn:Jalrator.Profit.Services/GetAllContacts", ReplyAction="*")]
        Jalrator.OSCServiceReference.GetAllContactsResponse GetAllContacts(Jalrator.OSCServiceReference.GetAllContactsRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="urn:Jalrator.Profit.Services/GetAllContacts", ReplyAction="*")]
        System.Threading.Tasks.Task<Jalrator.OSCServiceReference.GetAllContactsResponse> GetAllContactsAsync(Jalrator.OSCServiceReference.GetAllContactsRequest request);
        
        // CODEGEN: Generating message contract since the operation GetBasicContacts is neither RPC nor document wrapped.
        [System.ServiceModel.OperationContractAttribute(Action="urn:Jalrator.Profit.Services/GetBasicContacts", ReplyAction="*")]
        Jalrator.OSCServiceReference.GetBasicContactsResponse GetBasicContacts(Jalrator.OSCServiceReference.GetBasicContactsRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="urn:Jalrator.Profit.Services/GetBasicContacts", ReplyAction="*")]
        System.Threading.Tasks.Task<Jalrator.OSCServiceReference.GetBasicContactsResponse> GetBasicContactsAsync(Jalrator.OSCServiceReference.GetBasicContactsRequest request);
        
        // CODEGEN: Generating message contract since the operation GetNotificationHubTicket is neither RPC nor document wrapped.
        [System.ServiceModel.OperationContractAttribute(Action="urn:Jalrator.Profit.Services/GetNotificationHubTicket", ReplyAction="*")]
        Jalrator.OSCServiceReference.GetNotificationHubTicketResponse GetNotificationHubTicket(Jalrator.OSCServiceReference.GetNotificationHubTicketRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="urn:Jalrator.Profit.Services/GetNotificationHubTicket", ReplyAction="*")]
        System.Threading.Tasks.Task<Jalrator.OSCServiceReference.GetNotificationHubTicketResponse> GetNotificationHubTicketAsync(Jalrator.OSCServiceReference.GetNotificationHubTicketRequest request);
        
        // CODEGEN: Generating message contract since the operation GetSomeContacts is neither RPC nor document wrapped.
        [System.ServiceModel.OperationContractAttribute(Action="urn:Jalrator.Profit.Services/GetSomeContacts", ReplyAction="*")]
        Jalrator.OSCServiceReference.GetSomeContactsResponse GetSomeContacts(Jalrator.OSCServiceReference.GetSomeContactsRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="urn:Jalrator.Profit.Services/GetSomeContacts", ReplyAction="*")]
        System.Threading.Tasks.Task<Jalrator.OSCServiceReference.GetSomeContactsResponse> GetSomeContactsAsync(Jalrator.OSCServiceReference.GetSomeContactsRequest request);
        
        // CODEGEN: Generating message contract since the operation GetSubjectTypes is neither RPC nor document wrapped.
        [System.ServiceModel.OperationContractAttribute(Action="urn:Jalrator.Profit.Services/GetSubjectTypes", ReplyAction="*")]
        Jalrator.OSCServiceReference.GetSubjectTypesResponse GetSubjectTypes(Jalrator.OSCServiceReference.GetSubjectTypesRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="urn:Jalrator.Profit.Services/GetSubjectTypes", ReplyAction="*")]
        System.Threading.Tasks.Task<Jalrator.OSCServiceReference.GetSubjectTypesResponse> GetSubjectTypesAsync(Jalrator.OSCServiceReference.GetSubjectTypesRequest request);
        
        // CODEGEN: Generating message contract since the operation GetVersion is neither RPC nor document wrapped.
        [System.ServiceModel.OperationContractAttribute(Action="urn:Jalrator.Profit.Services/GetVersion", ReplyAction="*")]
        Jalrator.OSCServiceReference.GetVersionResponse GetVersion(Jalrator.OSCServiceReference.GetVersionRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="urn:Jalrator.Profit.Services/GetVersion", ReplyAction="*")]
        System.Threading.Tasks.Task<Jalrator.OSCServiceReference.GetVersionResponse> GetVersionAsync(Jalrator.OSCServiceReference.GetVersionRequest request);
        
        // CODEGEN: Generating message contract since the operation RefreshHashes is neither RPC nor document wrapped.
        [System.ServiceModel.OperationContractAttribute(Action="urn:Jalrator.Profit.Services/RefreshHashes", ReplyAction="*")]
        Jalrator.OSCServiceReference.RefreshHashesResponse RefreshHashes(Jalrator.OSCServiceReference.RefreshHashesRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="urn:Jalrator.Profit.Services/RefreshHashes", ReplyAction="*")]
        System.Threading.Tasks.Task<Jalrator.OSCServiceReference.RefreshHashesResponse> RefreshHashesAsync(Jalrator.OSCServiceReference.RefreshHashesRequest request);
        
        // CODEGEN: Generating message contract since the operation RemoveContactLink is neither RPC nor document wrapped.
        [System.ServiceModel.OperationContractAttribute(Action="urn:Jalrator.Profit.Services/RemoveContactLink", ReplyAction="*")]
        Jalrator.OSCServiceReference.RemoveContactLinkResponse RemoveContactLink(Jalrator.OSCServiceReference.RemoveContactLinkRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="urn:Jalrator.Profit.Services/RemoveContactLink", ReplyAction="*")]
        System.Threading.Tasks.Task<Jalrator.OSCServiceReference.RemoveContactLinkResponse> RemoveContactLinkAsync(Jalrator.OSCServiceReference.RemoveContactLinkRequest request);
        
        // CODEGEN: Generating message contract since the operation SaveAndCleanupChunkedFile is neither RPC nor document wrapped.
        [System.ServiceModel.OperationContractAttribute(Action="urn:Jalrator.Profit.Services/SaveAndCleanupChunkedFile", ReplyAction="*")]
        Jalrator.OSCServiceReference.SaveAndCleanupChunkedFileResponse SaveAndCleanupChunkedFile(Jalrator.OSCServiceReference.SaveAndCleanupChunkedFileRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="urn:Jalrator.Profit.Services/SaveAndCleanupChunkedFile", ReplyAction="*")]
        System.Threading.Tasks.Task<Jalrator.OSCServiceReference.SaveAndCleanupChunkedFileResponse> SaveAndCleanupChunkedFileAsync(Jalrator.OSCServiceReference.SaveAndCleanupChunkedFileRequest request);
        
        // CODEGEN: Generating message contract since the operation SendSubject is neither RPC nor document wrapped.
        [System.ServiceModel.OperationContractAttribute(Action="urn:Jalrator.Profit.Services/SendSubject", ReplyAction="*")]
        Jalrator.OSCServiceReference.SendSubjectResponse SendSubject(Jalrator.OSCServiceReference.SendSubjectRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="urn:Jalrator.Profit.Services/SendSubject", ReplyAction="*")]
        System.Threading.Tasks.Task<Jalrator.OSCServiceReference.SendSubjectResponse> SendSubjectAsync(Jalrator.OSCServiceReference.SendSubjectRequest request);
        
        // CODEGEN: Generating message contract since the operation UpdateFiscalReport is neither RPC nor document wrapped.
        [System.ServiceModel.OperationContractAttribute(Action="urn:Jalrator.Profit.Services/UpdateFiscalReport", ReplyAction="*")]
        Jalrator.OSCServiceReference.UpdateFiscalReportResponse UpdateFiscalReport(Jalrator.OSCServiceReference.UpdateFiscalReportRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="urn:Jalrator.Profit.Services/UpdateFiscalReport", ReplyAction="*")]
        System.Threading.Tasks.Task<Jalrator.OSCServiceReference.UpdateFiscalReportResponse> UpdateFiscalReportAsync(Jalrator.OSCServiceReference.UpdateFiscalReportRequest request);
        
        // CODEGEN: Generating message contract since the operation UpdateSubjectAttachment is neither RPC nor document wrapped.
        [System.ServiceModel.OperationContractAttribute(Action="urn:Jalrator.Profit.Services/UpdateSubjectAttachment", ReplyAction="*")]
        Jalrator.OSCServiceReference.UpdateSubjectAttachmentResponse UpdateSubjectAttachment(Jalrator.OSCServiceReference.UpdateSubjectAttachmentRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="urn:Jalrator.Profit.Services/UpdateSubjectAttachment", ReplyAction="*")]
        System.Threading.Tasks.Task<Jalrator.OSCServiceReference.UpdateSubjectAttachmentResponse> UpdateSubjectAttachmentAsync(Jalrator.OSCServiceReference.UpdateSubjectAttachmentRequest request);
        
        // CODEGEN: Generating message contract since the operation UploadChunk is neither RPC nor document wrapped.
        [System.ServiceModel.OperationContractAttribute(Action="urn:Jalrator.Profit.Services/UploadChunk", ReplyAction="*")]
        Jalrator.OSCServiceReference.UploadChunkResponse UploadChunk(Jalrator.OSCServiceReference.UploadChunkRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="urn:Jalrator.Profit.Services/UploadChunk", ReplyAction="*")]
        System.Threading.Tasks.Task<Jalrator.OSCServiceReference.UploadChunkResponse> UploadChunkAsync(Jalrator.OSCServiceReference.UploadChunkRequest request);
        
        // CODEGEN: Generating message contract since the operation UploadFile is neither RPC nor document wrapped.
        [System.ServiceModel.OperationContractAttribute(Action="urn:Jalrator.Profit.Services/UploadFile", ReplyAction="*")]
        Jalrator.OSCServiceReference.UploadFileResponse UploadFile(Jalrator.OSCServiceReference.UploadFileRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="urn:Jalrator.Profit.Services/UploadFile", ReplyAction="*")]
        System.Threading.Tasks.Task<Jalrator.OSCServiceReference.UploadFileResponse> UploadFileAsync(Jalrator.OSCServiceReference.UploadFileRequest request);
        
        // CODEGEN: Generating message contract since the operation UploadFileInChunks is neither RPC nor document wrapped.
        [System.ServiceModel.OperationContractAttribute(Action="urn:Jalrator.Profit.Services/UploadFileInChunks", ReplyAction="*")]
        Jalrator.OSCServiceReference.UploadFileInChunksResponse UploadFileInChunks(Jalrator.OSCServiceReference.UploadFileInChunksRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="urn:Jalrator.Profit.Services/UploadFileInChunks", ReplyAction="*")]
        System.Threading.Tasks.Task<Jalrator.OSCServiceReference.UploadFileInChunksResponse> UploadFileInChunksAsync(Jalrator.OSCServiceReference.UploadFileInChunksRequest request);
        
        // CODEGEN: Generating message contract since the operation ValidateInSiteUrl is neither RPC nor document wrapped.
        [System.ServiceModel.OperationContractAttribute(Action="urn:Jalrator.Profit.Services/ValidateInSiteUrl", ReplyAction="*")]
        Jalrator.OSCServiceReference.ValidateInSiteUrlResponse ValidateInSiteUrl(Jalrator.OSCServiceReference.ValidateInSiteUrlRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="urn:Jalrator.Profit.Services/ValidateInSiteUrl", ReplyAction="*")]
        System.Threading.Tasks.Task<Jalrator.OSCServiceReference.ValidateInSiteUrlResponse> ValidateInSiteUrlAsync(Jalrator.OSCServiceReference.ValidateInSiteUrlRequest request);
        
        // CODEGEN: Generating message contract since the operation ValidateVersion is neither RPC nor document wrapped.
        [System.ServiceModel.OperationContractAttribute(Action="urn:Jalrator.Profit.Services/ValidateVersion", ReplyAction="*")]
        Jalrator.OSCServiceReference.ValidateVersionResponse ValidateVersion(Jalrator.OSCServiceReference.ValidateVersionRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="urn:Jalrator.Profit.Services/ValidateVersion", ReplyAction="*")]
        System.Threading.Tasks.Task<Jalrator.OSCServiceReference.ValidateVersionResponse> ValidateVersionAsync(Jalrator.OSCServiceReference.ValidateVersionRequest request);
    }
}
