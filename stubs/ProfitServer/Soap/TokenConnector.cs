// Stand-in for the Profit TokenConnector service: a one-time password from the data folder
// becomes a user token, once.
using System.ServiceModel;
using System.Threading.Tasks;
using Jalrator.TokenServiceReference;

namespace Jalrator.ProfitServer
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Multiple)]
    internal class TokenConnector : TokenConnectorSoap
    {
        private readonly DataStore _store;

        public TokenConnector(DataStore store)
        {
            _store = store;
        }

        public GetTokenFromOTPResponse GetTokenFromOTP(GetTokenFromOTPRequest request)
        {
            var body = request.Body;
            var token = _store.ExchangeOtp(body.userName, body.environmentKey, body.otp)
                ?? throw new ProfitException("Login not found: unknown user, environment key or one-time password.", ProfitFault.LoginNotFound);
            return new GetTokenFromOTPResponse { Body = new GetTokenFromOTPResponseBody { GetTokenFromOTPResult = token } };
        }

        /// <summary>A new one-time password for the token's user (for a next import).</summary>
        public GenerateOTPResponse GenerateOTP(GenerateOTPRequest request)
        {
            var otp = _store.CreateOtp(Services.User(_store, request.Body.securityToken));
            return new GenerateOTPResponse { Body = new GenerateOTPResponseBody { GenerateOTPResult = otp } };
        }

        public DeleteTokenResponse DeleteToken(DeleteTokenRequest request)
        {
            Services.User(_store, request.Body.securityToken);
            _store.DeleteToken(request.Body.securityToken);
            return new DeleteTokenResponse { Body = new DeleteTokenResponseBody() };
        }

        public Task<GenerateOTPResponse> GenerateOTPAsync(GenerateOTPRequest request) => Task.FromResult(GenerateOTP(request));
        public Task<GetTokenFromOTPResponse> GetTokenFromOTPAsync(GetTokenFromOTPRequest request) => Task.FromResult(GetTokenFromOTP(request));
        public Task<DeleteTokenResponse> DeleteTokenAsync(DeleteTokenRequest request) => Task.FromResult(DeleteToken(request));
    }
}
