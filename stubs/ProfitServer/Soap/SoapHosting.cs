// Stand-in for the Profit server's SOAP endpoints: hosts the four services with ServiceHost and
// BasicHttpBinding at <base>/OSCConnector.asmx, AnalysisService.asmx, DocGenService.asmx and
// TokenConnector.asmx.
using System;
using System.Collections.Generic;
using System.ServiceModel;

namespace Jalrator.ProfitServer
{
    internal static class SoapHosting
    {
        public static void Open(DataStore store, List<ServiceHost> hosts)
        {
            Add(hosts, new OSCConnector(store), typeof(OSCServiceReference.OSCConnectorSoap), store.BaseUrl + "OSCConnector.asmx");
            Add(hosts, new TokenConnector(store), typeof(TokenServiceReference.TokenConnectorSoap), store.BaseUrl + "TokenConnector.asmx");
            Add(hosts, new AnalysisService(store), typeof(AnalysisServiceReference.AnalysisServiceSoap), store.BaseUrl + "AnalysisService.asmx");
            Add(hosts, new DocGenService(store), typeof(DocGenServiceReference.DocGenServiceSoap), store.BaseUrl + "DocGenService.asmx");
        }

        private static void Add(List<ServiceHost> hosts, object service, Type contract, string address)
        {
            // Exact host name matching makes Mono listen on 127.0.0.1 only, beside the web server's
            // HttpListener on the same port.
            var binding = new BasicHttpBinding
            {
                HostNameComparisonMode = HostNameComparisonMode.Exact,
                MaxReceivedMessageSize = int.MaxValue,
                ReaderQuotas = { MaxArrayLength = int.MaxValue, MaxStringContentLength = int.MaxValue, MaxBytesPerRead = int.MaxValue, MaxDepth = int.MaxValue, MaxNameTableCharCount = int.MaxValue }
            };
            var host = new ServiceHost(service);
            host.AddServiceEndpoint(contract, binding, new Uri(address));
            host.Description.Behaviors.Add(new ProfitFault());
            host.Open();
            hosts.Add(host);
        }
    }
}
