using Jalrator.TokenServiceReference;
using System;
using System.ServiceModel;

namespace Jalrator.Profit.Office.Client
{
    /// <summary>
    /// Implementation of the TokenConnector web service.
    /// </summary>
    public class TokenClient : IDisposable
    {
        /// <summary>
        /// Source of the user name, environment key, OTP and service URL used in the exchange.
        /// </summary>
        private readonly EnvironmentSetting _environmentSetting;
        /// <summary>
        /// Sent as the API key argument on every OTP exchange.
        /// </summary>
        private const string _apiKey = "{00000000-0000-0000-0000-000000000000}";

        /// <summary>
        /// Initializes an instance of the <see cref="TokenClient" /> class.
        /// </summary>
        /// <param name="environmentSetting">The environment settings.</param>
        public TokenClient(EnvironmentSetting environmentSetting)
        {
            this._environmentSetting = environmentSetting;
        }

        #region IDisposable Members

        /// <summary>
        /// Disposes the instance.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Disposes the instance.
        /// </summary>
        /// <param name="disposing">Value indicating wether or not the instance is being disposed.</param>
        protected virtual void Dispose(bool disposing)
        {
        }

        /// <summary>
        /// Destructs an instance of the <see cref="TokenClient"/> class.
        /// </summary>
        ~TokenClient()
        {
            Dispose(false);
        }

        #endregion

        /// <summary>
        /// Exchanges OTP for a token.
        /// </summary>
        /// <returns>The document token to be used for all other calls to the web service.</returns>
        public string ExchangeOTPForToken()
        {
            // Authenticates with the user name, environment key and OTP rather than the user
            // token. The returned token is what other calls take as documentToken.
            return this.ExecuteUsingConnection(connection => connection.Client.GetTokenFromOTP(this._environmentSetting.UserName, _apiKey, this._environmentSetting.EnvironmentKey, this._environmentSetting.OTP));
        }

        /// <summary>
        /// Has no retry. Every failure is thrown as a CommunicationError PccBaseException, with a
        /// fault's embedded exception as the inner exception when one is present.
        /// </summary>
        private T ExecuteUsingConnection<T>(Func<TokenConnection, T> func)
        {
            Exception e = null;
            try
            {
                using (var connection = this.OpenConnection())
                {
                    return func(connection);
                }
            }
            catch (FaultException ex)
            {
                if (!SoapExceptionHelper.TryGetEmbeddedException(ex, out e))
                {
                    e = ex;
                }
            }
            catch (Exception ex)
            {
                e = ex;
            }

            if (e != null)
            {
                throw new PccBaseException(SR.CommunicationError, e);
            }

            return default(T);
        }

        /// <summary>
        /// Throws before connecting when no URL is configured.
        /// </summary>
        private TokenConnection OpenConnection()
        {
            if (string.IsNullOrEmpty(this._environmentSetting.WebServiceUrl))
            {
                throw new PccBaseException(SR.NoWebserviceUrl);
            }

            return TokenConnection.Open(this._environmentSetting);
        }
    }
}
