using System.ServiceModel;
using Jalrator.OSCServiceReference;

namespace Jalrator.Profit.Office.Client
{
    /// <summary>
    /// A single-use connection to the OSCConnector endpoint. ConnectionBase builds the client from
    /// the environment settings and the connector name.
    /// </summary>
    class OSCConnection : ConnectionBase<OSCConnectorSoapClient, OSCConnectorSoap>
    {
        private const string _connectorName = "OSCConnector.asmx";

        /// <summary>
        /// Initializes a new instance of the <see cref="OSCConnection" /> class.
        /// </summary>
        /// <param name="serviceName">Name of the service.</param>
        public OSCConnection(string serviceName)
        {
        }

        /// <summary>
        /// Creates a connection.
        /// </summary>
        public static OSCConnection Open(EnvironmentSetting environmentSettings)
        {
            var connection = new OSCConnection(_connectorName);
            try
            {
                // If initialization fails, the half-built connection is disposed before the
                // exception is rethrown, so the caller never holds a broken instance.
                connection.Initialize(environmentSettings, _connectorName);
            }
            catch
            {
                connection.Dispose();
                throw;
            }

            return connection;
        }

        /// <summary>
        /// Creates a web service client for this instance.
        /// </summary>
        protected override OSCConnectorSoapClient CreateClient(BasicHttpBinding binding, EndpointAddress endpoint)
        {
            return new OSCConnectorSoapClient(binding, endpoint);
        }
    }
}
