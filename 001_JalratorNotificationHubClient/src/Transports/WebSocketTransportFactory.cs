using Microsoft.AspNet.SignalR.Client.Transports;

namespace Jalrator.NotificationHub.Client.Transports
{
    public static class WebSocketTransportFactory
    {
        /// <summary>
        /// A new transport for every start; SignalR disposes the transport with the connection.
        /// </summary>
        public static IClientTransport Create()
        {
            return new WebSocket4NetTransport();
        }
    }
}
