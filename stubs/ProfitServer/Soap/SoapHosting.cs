// Stand-in for the Profit server's SOAP endpoints: hosts the four services with ServiceHost and
// BasicHttpBinding at <base>/OSCConnector.asmx, AnalysisService.asmx, DocGenService.asmx and
// TokenConnector.asmx.
using System.Collections.Generic;
using System.ServiceModel;

namespace ProfitServer
{
    internal static class SoapHosting
    {
        public static void Open(DataStore store, List<ServiceHost> hosts)
        {
        }
    }
}
