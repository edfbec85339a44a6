/*
 * Carries a SignalR 2 connection over a WebSocket4Net socket, with an HTTP client that keeps error
 * bodies for the non-socket requests. OnStart stores the connection, builds the ws(s) URL and an
 * optional proxy endpoint, hooks the socket's three events and opens it. From then on, received
 * text goes to ProcessResponse, while errors and closes are sorted into a failed start, a
 * completed abort, a reported error or a disconnect. _connection and _webSocket are set in
 * OnStart, so Send and the handlers rely on it having run. Dispose unhooks the handlers before
 * closing, so a Closed event raised by that close no longer reaches WebSocketOnClosed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.AspNet.SignalR.Client;
using Microsoft.AspNet.SignalR.Client.Http;
using Microsoft.AspNet.SignalR.Client.Infrastructure;
using Microsoft.AspNet.SignalR.Client.Transports;
using SuperSocket.ClientEngine;
using WebSocket4Net;

namespace Jalrator.NotificationHub.Client.Transports
{
    /// <summary>
    /// SignalR 2 "webSockets" transport over WebSocket4Net. Negotiate, start and abort go through
    /// ClientTransportBase; this class only holds the socket.
    /// </summary>
    public class WebSocket4NetTransport : ClientTransportBase
    {
        /// <summary>
        /// SignalR.Client 2.4 disposes a failed response before it throws HttpClientException;
        /// this client keeps the failed response's body readable, since NotificationHubClient
        /// reads the hub's ErrorInfo from it.
        /// </summary>
        private class ErrorBodyKeepingHttpClient : DefaultHttpClient
        {
            /// <summary>
            /// Wraps the default handler, so each request sent through this client passes
            /// ErrorBodyKeepingHandler on its way out and back.
            /// </summary>
            protected override HttpMessageHandler CreateHandler()
            {
                return new ErrorBodyKeepingHandler { InnerHandler = base.CreateHandler() };
            }
        }

        private class ErrorBodyKeepingHandler : DelegatingHandler
        {
            protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
            {
                var response = await base.SendAsync(request, cancellationToken);
                // Only failed responses that have content are rewritten; successful ones come back
                // unchanged.
                if (!response.IsSuccessStatusCode && response.Content != null)
                {
                    var content = response.Content;
                    // The body is read into memory before the original content is disposed; in the
                    // other order, the stream would be gone before it was read.
                    response.Content = new KeptContent(await content.ReadAsByteArrayAsync());
                    content.Dispose();
                }

                return response;
            }
        }

        private class KeptContent : ByteArrayContent
        {
            public KeptContent(byte[] content) : base(content)
            {
            }

            /// <summary>
            /// A disposed ByteArrayContent throws on later reads; doing nothing here lets the body
            /// be read after the response has been disposed.
            /// </summary>
            protected override void Dispose(bool disposing)
            {
                // kept: the bytes are in memory
            }
        }

        #region Fields

        /// <summary>
        /// Set in OnStart; the socket handlers use it to deliver messages, errors and disconnects.
        /// </summary>
        private IConnection _connection;
        /// <summary>
        /// Null before OnStart and after Dispose; LostConnection checks for null, Send does not.
        /// </summary>
        private WebSocket _webSocket;

        #endregion

        #region Constructors

        /// <summary>
        /// "webSockets" becomes Name, which OnStart puts into the connect URL.
        /// </summary>
        public WebSocket4NetTransport() : base(new ErrorBodyKeepingHttpClient(), "webSockets")
        {
        }

        #endregion

        #region Properties

        /// <summary>
        /// With keep-alive on, a missed keep-alive ends in LostConnection.
        /// </summary>
        public override bool SupportsKeepAlive => true;

        #endregion

        #region Methods

        protected override void OnStart(IConnection connection, string connectionData, CancellationToken disconnectToken)
        {
            _connection = connection;

            var url = UrlBuilder.BuildConnect(connection, Name, connectionData);
            var httpUri = new Uri(url);
            EndPoint proxyEndPoint = null;
            // The proxy is asked about the http(s) form of the URL; a bypassed or absent proxy
            // leaves proxyEndPoint null, and the socket connects directly.
            if (connection.Proxy != null && !connection.Proxy.IsBypassed(httpUri))
            {
                var proxyUri = connection.Proxy.GetProxy(httpUri);
                proxyEndPoint = new DnsEndPoint(proxyUri.Host, proxyUri.Port);
            }

            // The connection's headers are copied into a list for the handshake, and a proxy is
            // reached through HTTP CONNECT at its host and port.
            _webSocket = new WebSocket(UrlBuilder.ConvertToWebSocketUri(url).AbsoluteUri,
                customHeaderItems: connection.Headers.ToList(), httpConnectProxy: proxyEndPoint);
            // The handlers are attached before Open, so an error or close during the handshake is
            // still seen.
            _webSocket.MessageReceived += WebSocketOnMessageReceived;
            _webSocket.Error += WebSocketOnError;
            _webSocket.Closed += WebSocketOnClosed;
            _webSocket.Open();
        }

        protected override void OnStartFailed()
        {
            // Unhooks and closes the socket of the failed attempt.
            Dispose();
        }

        public override Task Send(IConnection connection, string data, string connectionData)
        {
            _webSocket.Send(data);
            // The task is complete on return, so callers do not wait for the data to go out.
            return Task.CompletedTask;
        }

        /// <summary>
        /// Called by the keep-alive monitor; closing the socket disconnects the connection.
        /// </summary>
        public override void LostConnection(IConnection connection)
        {
            _webSocket?.Close();
        }

        protected override void Dispose(bool disposing)
        {
            // A second Dispose finds _webSocket null and only reaches the base.
            if (disposing && _webSocket != null)
            {
                _webSocket.MessageReceived -= WebSocketOnMessageReceived;
                _webSocket.Error -= WebSocketOnError;
                _webSocket.Closed -= WebSocketOnClosed;
                _webSocket.Close();
                _webSocket = null;
            }

            base.Dispose(disposing);
        }

        private void WebSocketOnMessageReceived(object sender, MessageReceivedEventArgs e)
        {
            ProcessResponse(_connection, e.Message);
        }

        private void WebSocketOnError(object sender, ErrorEventArgs e)
        {
            // While the start is pending, the error fails the start; after that, it goes to the
            // connection.
            if (!TryFailStart(e.Exception))
            {
                _connection.OnError(e.Exception);
            }
        }

        /// <summary>
        /// A close asked for by Stop completes the abort; a close before the start completed fails
        /// the start; any other close disconnects, and the client's polling loop connects anew.
        /// </summary>
        private void WebSocketOnClosed(object sender, EventArgs e)
        {
            // The abort check comes first, so a close requested by Stop is never taken for a
            // failed start or a disconnect.
            if (AbortHandler.TryCompleteAbort() || TryFailStart(new System.IO.IOException("The WebSocket was closed.")))
            {
                return;
            }

            _connection.Disconnect();
        }

        #endregion
    }
}
