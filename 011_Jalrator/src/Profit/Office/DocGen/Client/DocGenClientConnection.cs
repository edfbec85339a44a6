/*
 * Opens a connection to the document generation SOAP service through ConnectionBase, which
 * receives the environment settings and the service file name. CreateClient is the hook that
 * builds the concrete proxy from the binding and endpoint that the base class supplies.
 */
using System.ServiceModel;

using Jalrator.DocGenServiceReference;

using SR = Jalrator.Profit.Office.Client.SR;

namespace Jalrator.Profit.Office.DocGen.Client
{
    class DocGenClientConnection : Profit.Office.Client.ConnectionBase<DocGenServiceSoapClient, DocGenServiceSoap>
    {
        private const string _serviceName = "DocGenService.asmx";

        /// <summary>
        /// Private, so instances come only from Open.
        /// </summary>
        private DocGenClientConnection()
        {
        }

        public static DocGenClientConnection Open(Profit.Office.Client.EnvironmentSetting settings)
        {
            var result = new DocGenClientConnection();
            try
            {
                result.Initialize(settings, _serviceName);
            }
            catch
            {
                // If Initialize throws, the partly built connection is disposed and the exception
                // is rethrown, so a failed Open leaves nothing for the caller to dispose.
                result.Dispose();
                throw;
            }

            return result;
        }

        protected override DocGenServiceSoapClient CreateClient(BasicHttpBinding binding, EndpointAddress endpoint)
        {
            return new DocGenServiceSoapClient(binding, endpoint);
        }
    }
}
