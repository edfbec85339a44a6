namespace Jalrator.TokenServiceReference {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="urn:Jalrator.Profit.Services", ConfigurationName="TokenServiceReference.TokenConnectorSoap")]
    public interface TokenConnectorSoap {
        
        // CODEGEN: Generating message contract since the operation GenerateOTP is neither RPC nor document wrapped.
        [System.ServiceModel.OperationContractAttribute(Action="urn:Jalrator.Profit.Services/GenerateOTP", ReplyAction="*")]
        Jalrator.TokenServiceReference.GenerateOTPResponse GenerateOTP(Jalrator.TokenServiceReference.GenerateOTPRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="urn:Jalrator.Profit.Services/GenerateOTP", ReplyAction="*")]
        System.Threading.Tasks.Task<Jalrator.TokenServiceReference.GenerateOTPResponse> GenerateOTPAsync(Jalrator.TokenServiceReference.GenerateOTPRequest request);
        
        // CODEGEN: Generating message contract since the operation GetTokenFromOTP is neither RPC nor document wrapped.
        [System.ServiceModel.OperationContractAttribute(Action="urn:Jalrator.Profit.Services/GetTokenFromOTP", ReplyAction="*")]
        Jalrator.TokenServiceReference.GetTokenFromOTPResponse GetTokenFromOTP(Jalrator.TokenServiceReference.GetTokenFromOTPRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="urn:Jalrator.Profit.Services/GetTokenFromOTP", ReplyAction="*")]
        System.Threading.Tasks.Task<Jalrator.TokenServiceReference.GetTokenFromOTPResponse> GetTokenFromOTPAsync(Jalrator.TokenServiceReference.GetTokenFromOTPRequest request);
        
        // CODEGEN: Generating message contract since the operation DeleteToken is neither RPC nor document wrapped.
        [System.ServiceModel.OperationContractAttribute(Action="urn:Jalrator.Profit.Services/DeleteToken", ReplyAction="*")]
        Jalrator.TokenServiceReference.DeleteTokenResponse DeleteToken(Jalrator.TokenServiceReference.DeleteTokenRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="urn:Jalrator.Profit.Services/DeleteToken", ReplyAction="*")]
        System.Threading.Tasks.Task<Jalrator.TokenServiceReference.DeleteTokenResponse> DeleteTokenAsync(Jalrator.TokenServiceReference.DeleteTokenRequest request);
    }
}
