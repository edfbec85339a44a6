namespace Jalrator.DocGenServiceReference {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="urn:Jalrator.Profit.Services", ConfigurationName="DocGenServiceReference.DocGenServiceSoap")]
    public interface DocGenServiceSoap {
        
        // CODEGEN: Generating message contract since the operation GeneratePreview is neither RPC nor document wrapped.
        [System.ServiceModel.OperationContractAttribute(Action="urn:Jalrator.Profit.Services/GeneratePreview", ReplyAction="*")]
        Jalrator.DocGenServiceReference.GeneratePreviewResponse GeneratePreview(Jalrator.DocGenServiceReference.GeneratePreviewRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="urn:Jalrator.Profit.Services/GeneratePreview", ReplyAction="*")]
        System.Threading.Tasks.Task<Jalrator.DocGenServiceReference.GeneratePreviewResponse> GeneratePreviewAsync(Jalrator.DocGenServiceReference.GeneratePreviewRequest request);
        
        // CODEGEN: Generating message contract since the operation GetDocumentDefinitionData is neither RPC nor document wrapped.
        [System.ServiceModel.OperationContractAttribute(Action="urn:Jalrator.Profit.Services/GetDocumentDefinitionData", ReplyAction="*")]
        Jalrator.DocGenServiceReference.GetDocumentDefinitionDataResponse GetDocumentDefinitionData(Jalrator.DocGenServiceReference.GetDocumentDefinitionDataRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="urn:Jalrator.Profit.Services/GetDocumentDefinitionData", ReplyAction="*")]
        System.Threading.Tasks.Task<Jalrator.DocGenServiceReference.GetDocumentDefinitionDataResponse> GetDocumentDefinitionDataAsync(Jalrator.DocGenServiceReference.GetDocumentDefinitionDataRequest request);
        
        // CODEGEN: Generating message contract since the operation IsLockedAndAuthorizedDocument is neither RPC nor document wrapped.
        [System.ServiceModel.OperationContractAttribute(Action="urn:Jalrator.Profit.Services/IsLockedAndAuthorizedDocument", ReplyAction="*")]
        Jalrator.DocGenServiceReference.IsLockedAndAuthorizedDocumentResponse IsLockedAndAuthorizedDocument(Jalrator.DocGenServiceReference.IsLockedAndAuthorizedDocumentRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="urn:Jalrator.Profit.Services/IsLockedAndAuthorizedDocument", ReplyAction="*")]
        System.Threading.Tasks.Task<Jalrator.DocGenServiceReference.IsLockedAndAuthorizedDocumentResponse> IsLockedAndAuthorizedDocumentAsync(Jalrator.DocGenServiceReference.IsLockedAndAuthorizedDocumentRequest request);
        
        // CODEGEN: Generating message contract since the operation ReleaseEditLock is neither RPC nor document wrapped.
        [System.ServiceModel.OperationContractAttribute(Action="urn:Jalrator.Profit.Services/ReleaseEditLock", ReplyAction="*")]
        Jalrator.DocGenServiceReference.ReleaseEditLockResponse ReleaseEditLock(Jalrator.DocGenServiceReference.ReleaseEditLockRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="urn:Jalrator.Profit.Services/ReleaseEditLock", ReplyAction="*")]
        System.Threading.Tasks.Task<Jalrator.DocGenServiceReference.ReleaseEditLockResponse> ReleaseEditLockAsync(Jalrator.DocGenServiceReference.ReleaseEditLockRequest request);
        
        // CODEGEN: Generating message contract since the operation SaveDocument is neither RPC nor document wrapped.
        [System.ServiceModel.OperationContractAttribute(Action="urn:Jalrator.Profit.Services/SaveDocument", ReplyAction="*")]
        Jalrator.DocGenServiceReference.SaveDocumentResponse SaveDocument(Jalrator.DocGenServiceReference.SaveDocumentRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="urn:Jalrator.Profit.Services/SaveDocument", ReplyAction="*")]
        System.Threading.Tasks.Task<Jalrator.DocGenServiceReference.SaveDocumentResponse> SaveDocumentAsync(Jalrator.DocGenServiceReference.SaveDocumentRequest request);
    }
}
