namespace Jalrator.AnalysisServiceReference {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="urn:Jalrator.Profit.Services", ConfigurationName="AnalysisServiceReference.AnalysisServiceSoap")]
    public interface AnalysisServiceSoap {
        
        // CODEGEN: Generating message contract since the operation ClearMemberData is neither RPC nor document wrapped.
        [System.ServiceModel.OperationContractAttribute(Action="urn:Jalrator.Profit.Services/ClearMemberData", ReplyAction="*")]
        Jalrator.AnalysisServiceReference.ClearMemberDataResponse ClearMemberData(Jalrator.AnalysisServiceReference.ClearMemberDataRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="urn:Jalrator.Profit.Services/ClearMemberData", ReplyAction="*")]
        System.Threading.Tasks.Task<Jalrator.AnalysisServiceReference.ClearMemberDataResponse> ClearMemberDataAsync(Jalrator.AnalysisServiceReference.ClearMemberDataRequest request);
        
        // CODEGEN: Generating message contract since the operation GetAnalysisSystemIdGuidFromDescription is neither RPC nor document wrapped.
        [System.ServiceModel.OperationContractAttribute(Action="urn:Jalrator.Profit.Services/GetAnalysisSystemIdGuidFromDescription", ReplyAction="*")]
        Jalrator.AnalysisServiceReference.GetAnalysisSystemIdGuidFromDescriptionResponse GetAnalysisSystemIdGuidFromDescription(Jalrator.AnalysisServiceReference.GetAnalysisSystemIdGuidFromDescriptionRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="urn:Jalrator.Profit.Services/GetAnalysisSystemIdGuidFromDescription", ReplyAction="*")]
        System.Threading.Tasks.Task<Jalrator.AnalysisServiceReference.GetAnalysisSystemIdGuidFromDescriptionResponse> GetAnalysisSystemIdGuidFromDescriptionAsync(Jalrator.AnalysisServiceReference.GetAnalysisSystemIdGuidFromDescriptionRequest request);
        
        // CODEGEN: Generating message contract since the operation GetBezettingsAnalysisHandler is neither RPC nor document wrapped.
        [System.ServiceModel.OperationContractAttribute(Action="urn:Jalrator.Profit.Services/GetBezettingsAnalysisHandler", ReplyAction="*")]
        Jalrator.AnalysisServiceReference.GetBezettingsAnalysisHandlerResponse GetBezettingsAnalysisHandler(Jalrator.AnalysisServiceReference.GetBezettingsAnalysisHandlerRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="urn:Jalrator.Profit.Services/GetBezettingsAnalysisHandler", ReplyAction="*")]
        System.Threading.Tasks.Task<Jalrator.AnalysisServiceReference.GetBezettingsAnalysisHandlerResponse> GetBezettingsAnalysisHandlerAsync(Jalrator.AnalysisServiceReference.GetBezettingsAnalysisHandlerRequest request);
        
        // CODEGEN: Generating message contract since the operation GetProfitSettings is neither RPC nor document wrapped.
        [System.ServiceModel.OperationContractAttribute(Action="urn:Jalrator.Profit.Services/GetProfitSettings", ReplyAction="*")]
        Jalrator.AnalysisServiceReference.GetProfitSettingsResponse GetProfitSettings(Jalrator.AnalysisServiceReference.GetProfitSettingsRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="urn:Jalrator.Profit.Services/GetProfitSettings", ReplyAction="*")]
        System.Threading.Tasks.Task<Jalrator.AnalysisServiceReference.GetProfitSettingsResponse> GetProfitSettingsAsync(Jalrator.AnalysisServiceReference.GetProfitSettingsRequest request);
        
        // CODEGEN: Generating message contract since the operation GetSocialAnalysisHandler is neither RPC nor document wrapped.
        [System.ServiceModel.OperationContractAttribute(Action="urn:Jalrator.Profit.Services/GetSocialAnalysisHandler", ReplyAction="*")]
        Jalrator.AnalysisServiceReference.GetSocialAnalysisHandlerResponse GetSocialAnalysisHandler(Jalrator.AnalysisServiceReference.GetSocialAnalysisHandlerRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="urn:Jalrator.Profit.Services/GetSocialAnalysisHandler", ReplyAction="*")]
        System.Threading.Tasks.Task<Jalrator.AnalysisServiceReference.GetSocialAnalysisHandlerResponse> GetSocialAnalysisHandlerAsync(Jalrator.AnalysisServiceReference.GetSocialAnalysisHandlerRequest request);
        
        // CODEGEN: Generating message contract since the operation HasValidLock is neither RPC nor document wrapped.
        [System.ServiceModel.OperationContractAttribute(Action="urn:Jalrator.Profit.Services/HasValidLock", ReplyAction="*")]
        Jalrator.AnalysisServiceReference.HasValidLockResponse HasValidLock(Jalrator.AnalysisServiceReference.HasValidLockRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="urn:Jalrator.Profit.Services/HasValidLock", ReplyAction="*")]
        System.Threading.Tasks.Task<Jalrator.AnalysisServiceReference.HasValidLockResponse> HasValidLockAsync(Jalrator.AnalysisServiceReference.HasValidLockRequest request);
        
        // CODEGEN: Generating message contract since the operation PrepareReadAnalysisFile is neither RPC nor document wrapped.
        [System.ServiceModel.OperationContractAttribute(Action="urn:Jalrator.Profit.Services/PrepareReadAnalysisFile", ReplyAction="*")]
        Jalrator.AnalysisServiceReference.PrepareReadAnalysisFileResponse PrepareReadAnalysisFile(Jalrator.AnalysisServiceReference.PrepareReadAnalysisFileRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="urn:Jalrator.Profit.Services/PrepareReadAnalysisFile", ReplyAction="*")]
        System.Threading.Tasks.Task<Jalrator.AnalysisServiceReference.PrepareReadAnalysisFileResponse> PrepareReadAnalysisFileAsync(Jalrator.AnalysisServiceReference.PrepareReadAnalysisFileRequest request);
        
        // CODEGEN: Generating message contract since the operation PrepareReadMemberData is neither RPC nor document wrapped.
        [System.ServiceModel.OperationContractAttribute(Action="urn:Jalrator.Profit.Services/PrepareReadMemberData", ReplyAction="*")]
        Jalrator.AnalysisServiceReference.PrepareReadMemberDataResponse PrepareReadMemberData(Jalrator.AnalysisServiceReference.PrepareReadMemberDataRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="urn:Jalrator.Profit.Services/PrepareReadMemberData", ReplyAction="*")]
        System.Threading.Tasks.Task<Jalrator.AnalysisServiceReference.PrepareReadMemberDataResponse> PrepareReadMemberDataAsync(Jalrator.AnalysisServiceReference.PrepareReadMemberDataRequest request);
        
        // CODEGEN: Generating message contract since the operation PrepareReadMemberDataTest is neither RPC nor document wrapped.
        [System.ServiceModel.OperationContractAttribute(Action="urn:Jalrator.Profit.Services/PrepareReadMemberDataTest", ReplyAction="*")]
        Jalrator.AnalysisServiceReference.PrepareReadMemberDataTestResponse PrepareReadMemberDataTest(Jalrator.AnalysisServiceReference.PrepareReadMemberDataTestRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="urn:Jalrator.Profit.Services/PrepareReadMemberDataTest", ReplyAction="*")]
        System.Threading.Tasks.Task<Jalrator.AnalysisServiceReference.PrepareReadMemberDataTestResponse> PrepareReadMemberDataTestAsync(Jalrator.AnalysisServiceReference.PrepareReadMemberDataTestRequest request);
        
        // CODEGEN: Generating message contract since the operation PrepareReadMemberDataV2 is neither RPC nor document wrapped.
        [System.ServiceModel.OperationContractAttribute(Action="urn:Jalrator.Profit.Services/PrepareReadMemberDataV2", ReplyAction="*")]
        Jalrator.AnalysisServiceReference.PrepareReadMemberDataV2Response PrepareReadMemberDataV2(Jalrator.AnalysisServiceReference.PrepareReadMemberDataV2Request request);

        [System.ServiceModel.OperationContractAttribute(Action="urn:Jalrator.Profit.Services/PrepareReadMemberDataV2", ReplyAction="*")]
        System.Threading.Tasks.Task<Jalrator.AnalysisServiceReference.PrepareReadMemberDataV2Response> PrepareReadMemberDataV2Async(Jalrator.AnalysisServiceReference.PrepareReadMemberDataV2Request request);
        
        // CODEGEN: Generating message contract since the operation ReadAnalysisFile is neither RPC nor document wrapped.
        [System.ServiceModel.OperationContractAttribute(Action="urn:Jalrator.Profit.Services/ReadAnalysisFile", ReplyAction="*")]
        Jalrator.AnalysisServiceReference.ReadAnalysisFileResponse ReadAnalysisFile(Jalrator.AnalysisServiceReference.ReadAnalysisFileRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="urn:Jalrator.Profit.Services/ReadAnalysisFile", ReplyAction="*")]
        System.Threading.Tasks.Task<Jalrator.AnalysisServiceReference.ReadAnalysisFileResponse> ReadAnalysisFileAsync(Jalrator.AnalysisServiceReference.ReadAnalysisFileRequest request);
        
        // CODEGEN: Generating message contract since the operation ReadAnalysisMetaData is neither RPC nor document wrapped.
        [System.ServiceModel.OperationContractAttribute(Action="urn:Jalrator.Profit.Services/ReadAnalysisMetaData", ReplyAction="*")]
        Jalrator.AnalysisServiceReference.ReadAnalysisMetaDataResponse ReadAnalysisMetaData(Jalrator.AnalysisServiceReference.ReadAnalysisMetaDataRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="urn:Jalrator.Profit.Services/ReadAnalysisMetaData", ReplyAction="*")]
        System.Threading.Tasks.Task<Jalrator.AnalysisServiceReference.ReadAnalysisMetaDataResponse> ReadAnalysisMetaDataAsync(Jalrator.AnalysisServiceReference.ReadAnalysisMetaDataRequest request);
        
        // CODEGEN: Generating message contract since the operation ReadMemberData is neither RPC nor document wrapped.
        [System.ServiceModel.OperationContractAttribute(Action="urn:Jalrator.Profit.Services/ReadMemberData", ReplyAction="*")]
        Jalrator.AnalysisServiceReference.ReadMemberDataResponse ReadMemberData(Jalrator.AnalysisServiceReference.ReadMemberDataRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="urn:Jalrator.Profit.Services/ReadMemberData", ReplyAction="*")]
        System.Threading.Tasks.Task<Jalrator.AnalysisServiceReference.ReadMemberDataResponse> ReadMemberDataAsync(Jalrator.AnalysisServiceReference.ReadMemberDataRequest request);
        
        // CODEGEN: Generating message contract since the operation ReleaseEditLock is neither RPC nor document wrapped.
        [System.ServiceModel.OperationContractAttribute(Action="urn:Jalrator.Profit.Services/ReleaseEditLock", ReplyAction="*")]
        Jalrator.AnalysisServiceReference.ReleaseEditLockResponse ReleaseEditLock(Jalrator.AnalysisServiceReference.ReleaseEditLockRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="urn:Jalrator.Profit.Services/ReleaseEditLock", ReplyAction="*")]
        System.Threading.Tasks.Task<Jalrator.AnalysisServiceReference.ReleaseEditLockResponse> ReleaseEditLockAsync(Jalrator.AnalysisServiceReference.ReleaseEditLockRequest request);
    }
}
