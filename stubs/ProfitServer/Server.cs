// Stand-in for the Profit server as a whole: starts the SOAP services, the REST services and
// the InSite pages on 127.0.0.1 at one port, working on one data folder.
using System;
using System.Collections.Generic;
using System.ServiceModel;

namespace Jalrator.ProfitServer
{
    public class Server : IDisposable
    {
        private readonly List<ServiceHost> _hosts = new List<ServiceHost>();
        private WebServer _web;
        private Hub.NotificationHubServer _hub;
        private readonly int _hubPort;

        /// <param name="hubPort">The notification hub's port; 0 takes a free one.</param>
        public Server(int port, string dataFolder, int hubPort = 0)
        {
            _hubPort = hubPort;
            Store = new DataStore(dataFolder, "http://127.0.0.1:" + port + "/");
        }

        public DataStore Store { get; }

        public void Start()
        {
            _web = new WebServer(Store);
            _web.Start();
            // SOAP services: see Soap/SoapHosting.cs
            SoapHosting.Open(Store, _hosts);
            // Notification hub (Hub/), on a port of its own; hub tickets name its endpoint.
            _hub = new Hub.NotificationHubServer(_hubPort, Store.HubTickets.Check);
            Store.HubEndpointUrl = _hub.EndpointUrl;
        }

        public Hub.NotificationHubServer Hub => _hub;

        public void Dispose()
        {
            foreach (var host in _hosts)
            {
                try
                {
                    host.Close();
                }
                catch (Exception)
                {
                    host.Abort();
                }
            }

            _hosts.Clear();
            _web?.Dispose();
            _hub?.Dispose();
        }
    }
}
