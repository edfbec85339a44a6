/*
 * Builds and owns a WCF client for one service of a configured environment. A subclass calls
 * Initialize, which combines the environment's base URL with the service name. It then picks a
 * BasicHttpBinding security mode from the URL scheme and the authentication type, and passes the
 * binding and endpoint to the subclass's CreateClient. Windows credentials are set afterwards on
 * the created client's ChannelFactory. Client stays null until Initialize runs, and Dispose hands
 * the client to Disposer.Dispose.
 */
using System;
using System.Net;
using System.Security.Principal;
using System.ServiceModel;

namespace Jalrator.Profit.Office.Client
{
    public abstract class ConnectionBase<TClient, TInterface> : DisposableTracker
        where TClient : ClientBase<TInterface>
        where TInterface : class
    {
        /// <summary>
        /// This field is set only by Initialize.
        /// </summary>
        TClient _client;

        protected abstract TClient CreateClient(BasicHttpBinding binding, EndpointAddress endpoint);

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                Disposer.Dispose(ref _client);
            }
            base.Dispose(disposing);
        }

        public TClient Client { get { return _client; } }

        protected void Initialize(EnvironmentSetting environmentSetting, string serviceName)
        {
            var url = new Uri(UrlHelper.CombineUrl(environmentSetting.WebServiceUrl, serviceName));

            // ServicePointManager.SecurityProtocol is static, so this sets the allowed protocol
            // list for every connection in the process, not only for this client.
            var securityProtocolTypes = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;
            ServicePointManager.SecurityProtocol = securityProtocolTypes;
            BasicHttpBinding binding;
            if (url.Scheme.Equals("HTTPS", StringComparison.InvariantCultureIgnoreCase))
            {
                binding = new BasicHttpBinding(BasicHttpSecurityMode.Transport);
            }
            else if (environmentSetting.WebServiceAuthenticationType == WebServiceAuthenticationType.WindowsAuthentication)
            {
                binding = new BasicHttpBinding(BasicHttpSecurityMode.TransportCredentialOnly);
            }
            else
            {
                //geen authorisatie
                binding = new BasicHttpBinding(BasicHttpSecurityMode.None);
            }
            binding.MessageEncoding = WSMessageEncoding.Text;
            // Setting the message size and every reader quota to int.MaxValue lifts WCF's default
            // limits, so large responses are not rejected for their size or nesting depth.
            binding.MaxReceivedMessageSize = int.MaxValue;
            binding.ReaderQuotas.MaxArrayLength = int.MaxValue;
            binding.ReaderQuotas.MaxBytesPerRead = int.MaxValue;
            binding.ReaderQuotas.MaxDepth = int.MaxValue;
            binding.ReaderQuotas.MaxNameTableCharCount = int.MaxValue;
            binding.ReaderQuotas.MaxStringContentLength = int.MaxValue;
            // Sends and receives may each take up to ten hours before the call times out.
            binding.SendTimeout = new TimeSpan(10, 0, 0);
            binding.ReceiveTimeout = new TimeSpan(10, 0, 0);

            var endpoint = new EndpointAddress(url.AbsoluteUri);
            _client = CreateClient(binding, endpoint);

            // Set authorization
            if (environmentSetting.WebServiceAuthenticationType == WebServiceAuthenticationType.WindowsAuthentication)
            {
                //Windows Authentication id gewenst
                binding.Security.Transport.ClientCredentialType = HttpClientCredentialType.Windows;

                // Fill in username and password, or take the default: CredentialCache.DefaultNetworkCredentials
                if (environmentSetting.WebServiceUseNtlm)
                {
                    // With the NTLM flag set, the identity of the logged-on process is used
                    // instead of the configured username and password.
                    _client.ChannelFactory.Credentials.Windows.ClientCredential = CredentialCache.DefaultNetworkCredentials;
                }
                else
                {
                    // Otherwise, the configured username and password are written into the
                    // credential object the channel factory already holds.
                    _client.ChannelFactory.Credentials.Windows.ClientCredential.UserName = environmentSetting.WebServiceUsername;
                    _client.ChannelFactory.Credentials.Windows.ClientCredential.Password = environmentSetting.WebServicePassword;
                }

                // This allows the service to impersonate the calling identity.
                _client.ChannelFactory.Credentials.Windows.AllowedImpersonationLevel = TokenImpersonationLevel.Impersonation;
            }
            else
            {
                //helemaal geen credentials gebruiken
                binding.Security.Transport.ClientCredentialType = HttpClientCredentialType.None;
            }

            //gebruik de para-proxy
            WebRequest.DefaultWebProxy = environmentSetting.GetWebProxy();
        }
    }
}
