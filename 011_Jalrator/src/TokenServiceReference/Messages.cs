/*
 * Request and response messages for a SOAP token service: each operation has an unwrapped message
 * whose single body member is a data-contract class in the urn:Jalrator.Profit.Services namespace.
 * TokenConnectorSoapClient fills a request body from plain string arguments, sends the message
 * through its channel and reads the one result string back out of the response body. GenerateOTP
 * and DeleteToken send a security token, and GetTokenFromOTP sends a user name, API key,
 * environment key and OTP.
 */
namespace Jalrator.TokenServiceReference {
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class GenerateOTPRequest {
        /// <summary>
        /// Because the contract is unwrapped, this member's GenerateOTP element is the top element
        /// of the SOAP body, with no GenerateOTPRequest element around it.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Name="GenerateOTP", Namespace="urn:Jalrator.Profit.Services", Order=0)]
        public GenerateOTPRequestBody Body;
    }

    [System.Runtime.Serialization.DataContractAttribute(Namespace="urn:Jalrator.Profit.Services")]
    public partial class GenerateOTPRequestBody {
        /// <summary>
        /// EmitDefaultValue=false leaves the securityToken element out of the message when the
        /// field is null, rather than sending it as nil.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string securityToken;
    }

    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class GenerateOTPResponse {
        /// <summary>
        /// Body is read from the reply's GenerateOTPResponse element, and
        /// TokenConnectorSoapClient.GenerateOTP returns its GenerateOTPResult field.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Name="GenerateOTPResponse", Namespace="urn:Jalrator.Profit.Services", Order=0)]
        public GenerateOTPResponseBody Body;
    }

    [System.Runtime.Serialization.DataContractAttribute(Namespace="urn:Jalrator.Profit.Services")]
    public partial class GenerateOTPResponseBody {
        /// <summary>
        /// A result element missing from the reply leaves this field null, and the synchronous
        /// client method returns that null as is.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string GenerateOTPResult;
    }

    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class GetTokenFromOTPRequest {
        [System.ServiceModel.MessageBodyMemberAttribute(Name="GetTokenFromOTP", Namespace="urn:Jalrator.Profit.Services", Order=0)]
        public GetTokenFromOTPRequestBody Body;
    }

    [System.Runtime.Serialization.DataContractAttribute(Namespace="urn:Jalrator.Profit.Services")]
    public partial class GetTokenFromOTPRequestBody {
        /// <summary>
        /// Order fixes the sequence of elements written: userName, apiKey, environmentKey, otp.
        /// Changing an Order value changes the XML that is sent.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string userName;
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public string apiKey;
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=2)]
        public string environmentKey;
        /// <summary>
        /// Like every field of this body, a null otp is left out of the message rather than sent
        /// empty.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=3)]
        public string otp;
    }

    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class GetTokenFromOTPResponse {
        [System.ServiceModel.MessageBodyMemberAttribute(Name="GetTokenFromOTPResponse", Namespace="urn:Jalrator.Profit.Services", Order=0)]
        public GetTokenFromOTPResponseBody Body;
    }

    [System.Runtime.Serialization.DataContractAttribute(Namespace="urn:Jalrator.Profit.Services")]
    public partial class GetTokenFromOTPResponseBody {
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string GetTokenFromOTPResult;
    }

    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class DeleteTokenRequest {
        /// <summary>
        /// Only the security token is sent; the matching response body declares no members.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Name="DeleteToken", Namespace="urn:Jalrator.Profit.Services", Order=0)]
        public DeleteTokenRequestBody Body;
    }

    [System.Runtime.Serialization.DataContractAttribute(Namespace="urn:Jalrator.Profit.Services")]
    public partial class DeleteTokenRequestBody {
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string securityToken;
    }

    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class DeleteTokenResponse {
        /// <summary>
        /// Nothing is read from this element, and the synchronous DeleteToken client method
        /// discards the response.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Name="DeleteTokenResponse", Namespace="urn:Jalrator.Profit.Services", Order=0)]
        public DeleteTokenResponseBody Body;
    }

    [System.Runtime.Serialization.DataContractAttribute(Namespace="urn:Jalrator.Profit.Services")]
    public partial class DeleteTokenResponseBody {
    }
}
