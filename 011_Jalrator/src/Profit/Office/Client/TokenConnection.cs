/*
 * Opens connections to the token web service by initializing the shared connection base with the
 * environment settings and this service's endpoint name.
 */
using Jalrator.TokenServiceReference;
using System.ServiceModel;

namespace Jalrator.Profit.Office.Client
{
    class TokenConnection : ConnectionBase<Jalrator.TokenServiceReference.TokenConnectorSoapClient, Jalrator.TokenServiceReference.TokenConnectorSoap>
    {
        private const string _connectorName = "TokenConnector.asmx";

        /// <summary>
        /// Private, so instances come only from Open.
        /// </summary>
        private TokenConnection()
        { 
        }

        /// <summary>
        /// Creates a connection.
        /// </summary>
        public static TokenConnection Open(EnvironmentSetting environmentSettings)
        {
            var connection = new TokenConnection();
            try
            {
                connection.Initialize(environmentSettings, _connectorName);
            }
            catch
            {
                // If Initialize throws, the partly built connection is disposed before rethrowing,
                // so callers get either an initialized connection or the exception.
                connection.Dispose();
                throw;
            }

            return connection;            
        }

        /// <summary>
        /// Creates a web service client for this instance.
        /// </summary>
        protected override TokenConnectorSoapClient CreateClient(BasicHttpBinding binding, EndpointAddress endpoint)
        {
            // Supplies the typed SOAP client for the binding and endpoint passed in by the base
            // class.
            return new TokenConnectorSoapClient(binding, endpoint);
        }
    }
}
