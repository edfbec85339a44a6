namespace Jalrator.TokenServiceReference {
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class TokenConnectorSoapClient : System.ServiceModel.ClientBase<TokenServiceReference.TokenConnectorSoap>, TokenServiceReference.TokenConnectorSoap {

        public TokenConnectorSoapClient() {
        }

        public TokenConnectorSoapClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }

        public TokenConnectorSoapClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }

        public TokenConnectorSoapClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }

        public TokenConnectorSoapClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        TokenServiceReference.GenerateOTPResponse TokenServiceReference.TokenConnectorSoap.GenerateOTP(TokenServiceReference.GenerateOTPRequest request) {
            return base.Channel.GenerateOTP(request);
        }

        public string GenerateOTP(string securityToken) {
            TokenServiceReference.GenerateOTPRequest inValue = new TokenServiceReference.GenerateOTPRequest();
            inValue.Body = new TokenServiceReference.GenerateOTPRequestBody();
            inValue.Body.securityToken = securityToken;
            TokenServiceReference.GenerateOTPResponse retVal = ((TokenServiceReference.TokenConnectorSoap)(this)).GenerateOTP(inValue);
            return retVal.Body.GenerateOTPResult;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<TokenServiceReference.GenerateOTPResponse> TokenServiceReference.TokenConnectorSoap.GenerateOTPAsync(TokenServiceReference.GenerateOTPRequest request) {
            return base.Channel.GenerateOTPAsync(request);
        }

        public System.Threading.Tasks.Task<TokenServiceReference.GenerateOTPResponse> GenerateOTPAsync(string securityToken) {
            TokenServiceReference.GenerateOTPRequest inValue = new TokenServiceReference.GenerateOTPRequest();
            inValue.Body = new TokenServiceReference.GenerateOTPRequestBody();
            inValue.Body.securityToken = securityToken;
            return ((TokenServiceReference.TokenConnectorSoap)(this)).GenerateOTPAsync(inValue);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        TokenServiceReference.GetTokenFromOTPResponse TokenServiceReference.TokenConnectorSoap.GetTokenFromOTP(TokenServiceReference.GetTokenFromOTPRequest request) {
            return base.Channel.GetTokenFromOTP(request);
        }

        public string GetTokenFromOTP(string userName, string apiKey, string environmentKey, string otp) {
            TokenServiceReference.GetTokenFromOTPRequest inValue = new TokenServiceReference.GetTokenFromOTPRequest();
            inValue.Body = new TokenServiceReference.GetTokenFromOTPRequestBody();
            inValue.Body.userName = userName;
            inValue.Body.apiKey = apiKey;
            inValue.Body.environmentKey = environmentKey;
            inValue.Body.otp = otp;
            TokenServiceReference.GetTokenFromOTPResponse retVal = ((TokenServiceReference.TokenConnectorSoap)(this)).GetTokenFromOTP(inValue);
            return retVal.Body.GetTokenFromOTPResult;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<TokenServiceReference.GetTokenFromOTPResponse> TokenServiceReference.TokenConnectorSoap.GetTokenFromOTPAsync(TokenServiceReference.GetTokenFromOTPRequest request) {
            return base.Channel.GetTokenFromOTPAsync(request);
        }

        public System.Threading.Tasks.Task<TokenServiceReference.GetTokenFromOTPResponse> GetTokenFromOTPAsync(string userName, string apiKey, string environmentKey, string otp) {
            TokenServiceReference.GetTokenFromOTPRequest inValue = new TokenServiceReference.GetTokenFromOTPRequest();
            inValue.Body = new TokenServiceReference.GetTokenFromOTPRequestBody();
            inValue.Body.userName = userName;
            inValue.Body.apiKey = apiKey;
            inValue.Body.environmentKey = environmentKey;
            inValue.Body.otp = otp;
            return ((TokenServiceReference.TokenConnectorSoap)(this)).GetTokenFromOTPAsync(inValue);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        TokenServiceReference.DeleteTokenResponse TokenServiceReference.TokenConnectorSoap.DeleteToken(TokenServiceReference.DeleteTokenRequest request) {
            return base.Channel.DeleteToken(request);
        }

        public void DeleteToken(string securityToken) {
            TokenServiceReference.DeleteTokenRequest inValue = new TokenServiceReference.DeleteTokenRequest();
            inValue.Body = new TokenServiceReference.DeleteTokenRequestBody();
            inValue.Body.securityToken = securityToken;
            ((TokenServiceReference.TokenConnectorSoap)(this)).DeleteToken(inValue);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<TokenServiceReference.DeleteTokenResponse> TokenServiceReference.TokenConnectorSoap.DeleteTokenAsync(TokenServiceReference.DeleteTokenRequest request) {
            return base.Channel.DeleteTokenAsync(request);
        }

        public System.Threading.Tasks.Task<TokenServiceReference.DeleteTokenResponse> DeleteTokenAsync(string securityToken) {
            TokenServiceReference.DeleteTokenRequest inValue = new TokenServiceReference.DeleteTokenRequest();
            inValue.Body = new TokenServiceReference.DeleteTokenRequestBody();
            inValue.Body.securityToken = securityToken;
            return ((TokenServiceReference.TokenConnectorSoap)(this)).DeleteTokenAsync(inValue);
        }
    }
}
