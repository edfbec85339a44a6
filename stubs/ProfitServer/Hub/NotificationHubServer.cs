// Stand-in for the Profit server's notification hub: the SignalR 2 wire protocol at
// {EndpointUrl}/hub/signalr (negotiate, connect over webSockets, start, ping, abort) for the hub
// "NotificationHub" with the client method NotifyUser({id, body}). Every request carries the
// X-notification-token header; a token the given check refuses is answered 401 with the hub's
// ErrorInfo JSON. HTTP and WebSocket are done by hand on a TcpListener, because Mono's
// HttpListener has no WebSockets. One request per TCP connection (Connection: close).
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Jalrator.NotificationHub.Models;
using Newtonsoft.Json;

namespace Jalrator.ProfitServer.Hub
{
    public class NotificationHubServer : IDisposable
    {
        private class HubConnection
        {
            public string UserId;
            public Stream Stream;
        }

        private readonly TcpListener _listener;
        private readonly Func<AuthToken, string> _checkToken;
        private readonly ConcurrentDictionary<string, HubConnection> _connections = new ConcurrentDictionary<string, HubConnection>();
        private int _messageId;

        /// <param name="port">0 takes a free port.</param>
        /// <param name="checkToken">Gets the client's token (null when missing or unreadable) and
        /// returns null to accept it, or the refusal ("Invalid token", "Token not found",
        /// "Unauthorized").</param>
        public NotificationHubServer(int port, Func<AuthToken, string> checkToken)
        {
            _checkToken = checkToken;
            _listener = new TcpListener(IPAddress.Loopback, port);
            _listener.Start();
            Task.Run(AcceptLoop);
        }

        public string EndpointUrl => "http://127.0.0.1:" + ((IPEndPoint)_listener.LocalEndpoint).Port;

        /// <summary>Sends the notification to every open connection of the user; returns how many.</summary>
        public int NotifyUser(string userId, Notification notification)
        {
            var message = JsonConvert.SerializeObject(new
            {
                C = "s-" + Interlocked.Increment(ref _messageId),
                M = new[] { new { H = "NotificationHub", M = "NotifyUser", A = new object[] { notification } } }
            });
            var connections = _connections.Values.Where(c => c.UserId == userId && c.Stream != null).ToList();
            connections.ForEach(c => SendFrame(c.Stream, 0x81, Encoding.UTF8.GetBytes(message)));
            return connections.Count;
        }

        public void Dispose()
        {
            _listener.Stop();
            foreach (var connection in _connections.Values)
            {
                connection.Stream?.Dispose();
            }
        }

        private async Task AcceptLoop()
        {
            while (true)
            {
                TcpClient client;
                try
                {
                    client = await _listener.AcceptTcpClientAsync();
                }
                catch (Exception)
                {
                    return; // stopped
                }

                _ = Task.Run(() => Handle(client));
            }
        }

        private void Handle(TcpClient client)
        {
            using (client)
            using (var stream = client.GetStream())
            {
                try
                {
                    HandleRequest(stream);
                }
                catch (Exception e) when (e is IOException || e is ObjectDisposedException)
                {
                    // the client went away
                }
            }
        }

        private void HandleRequest(Stream stream)
        {
            var head = new StringBuilder();
            while (!head.ToString().EndsWith("\r\n\r\n"))
            {
                var b = stream.ReadByte();
                if (b < 0) return;
                head.Append((char)b);
            }

            var lines = head.ToString().Split(new[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
            var headers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            foreach (var line in lines.Skip(1))
            {
                headers[line.Substring(0, line.IndexOf(':'))] = line.Substring(line.IndexOf(':') + 1).Trim();
            }
            if (headers.TryGetValue("Content-Length", out var length))
            {
                ReadExactly(stream, int.Parse(length));
            }

            var target = lines[0].Split(' ')[1].Split('?');
            var query = (target.Length > 1 ? target[1] : "").Split(new[] { '&' }, StringSplitOptions.RemoveEmptyEntries)
                .Select(p => p.Split('=')).ToDictionary(p => p[0], p => Uri.UnescapeDataString(p.Length > 1 ? p[1] : ""));
            query.TryGetValue("connectionToken", out var connectionToken);
            HubConnection connection = null;

            AuthToken token = null;
            try
            {
                token = headers.TryGetValue("X-notification-token", out var tokenJson) ? JsonConvert.DeserializeObject<AuthToken>(tokenJson) : null;
            }
            catch (JsonException)
            {
            }
            var refusal = _checkToken(token);
            if (refusal != null)
            {
                Respond(stream, "401 Unauthorized", new ErrorInfo { Message = refusal, ReferenceId = Guid.NewGuid().ToString(), StatusCode = HttpStatusCode.Unauthorized });
                return;
            }

            var action = target[0].Substring(target[0].LastIndexOf('/') + 1);
            if (action != "negotiate" && (connectionToken == null || !_connections.TryGetValue(connectionToken, out connection) || connection.UserId != token.UserId))
            {
                Respond(stream, "400 Bad Request", new { Error = "Unknown connection" });
                return;
            }

            switch (action)
            {
                case "negotiate":
                    // Connection id and connection token are the same bare GUID here, whereas
                    // ASP.NET SignalR hands out a protected token wrapping the connection id and
                    // user name. This GUID keys _connections and ties later requests to the
                    // negotiating user.
                    var newToken = Guid.NewGuid().ToString("N");
                    _connections[newToken] = new HubConnection { UserId = token.UserId };
                    // A null KeepAliveTimeout tells the SignalR client that no keep-alive messages
                    // come, and this hub sends none. ASP.NET SignalR sends keep-alives by default
                    // and reports their timeout here.
                    Respond(stream, "200 OK", new
                    {
                        Url = target[0].Substring(0, target[0].Length - "/negotiate".Length), ConnectionToken = newToken, ConnectionId = newToken,
                        KeepAliveTimeout = (double?)null, DisconnectTimeout = 30.0, ConnectionTimeout = 110.0, TryWebSockets = true,
                        ProtocolVersion = query["clientProtocol"], TransportConnectTimeout = 5.0, LongPollDelay = 0.0
                    });
                    break;
                // The transport query value is never read, so every connect upgrades to a
                // WebSocket. SignalR also serves serverSentEvents, longPolling and foreverFrame on
                // this endpoint.
                case "connect":
                    var accept = Convert.ToBase64String(SHA1.Create().ComputeHash(Encoding.ASCII.GetBytes(headers["Sec-WebSocket-Key"] + "258EAFA5-E914-47DA-95CA-C5AB0DC85B11")));
                    Write(stream, "HTTP/1.1 101 Switching Protocols\r\nUpgrade: websocket\r\nConnection: Upgrade\r\nSec-WebSocket-Accept: " + accept + "\r\n\r\n");
                    connection.Stream = stream;
                    SendFrame(stream, 0x81, Encoding.UTF8.GetBytes("{\"C\":\"s-0\",\"S\":1,\"M\":[]}"));
                    ReadFrames(stream);
                    _connections.TryRemove(connectionToken, out _);
                    break;
                case "start":
                    Respond(stream, "200 OK", new { Response = "started" });
                    break;
                case "ping":
                    Respond(stream, "200 OK", new { Response = "pong" });
                    break;
                case "abort":
                    _connections.TryRemove(connectionToken, out _);
                    if (connection.Stream != null)
                    {
                        SendFrame(connection.Stream, 0x88, new byte[0]);
                    }
                    Respond(stream, "200 OK", new { });
                    break;
                // Actions that SignalR serves, such as reconnect, poll and send, land here and get
                // 404 in this stub.
                default:
                    Respond(stream, "404 Not Found", new { });
                    break;
            }
        }

        /// <summary>Reads the client's frames until it closes; answers ping and close.</summary>
        private static void ReadFrames(Stream stream)
        {
            while (true)
            {
                var frameHead = ReadExactly(stream, 2);
                var opcode = frameHead[0] & 0x0F;
                long length = frameHead[1] & 0x7F;
                if (length >= 126)
                {
                    length = ReadExactly(stream, length == 126 ? 2 : 8).Aggregate(0L, (sum, b) => sum << 8 | b);
                }
                var mask = (frameHead[1] & 0x80) != 0 ? ReadExactly(stream, 4) : new byte[4];
                var payload = ReadExactly(stream, (int)length).Select((b, i) => (byte)(b ^ mask[i % 4])).ToArray();

                // Only close and ping frames are acted on. Text frames from the client, such as
                // hub method invocations, are dropped without a reply, whereas SignalR would run
                // the hub method and send back its result.
                if (opcode == 0x8)
                {
                    SendFrame(stream, 0x88, new byte[0]);
                    return;
                }
                if (opcode == 0x9)
                {
                    SendFrame(stream, 0x8A, payload);
                }
            }
        }

        /// <summary>Unmasked frame, payloads up to 64 KB.</summary>
        private static void SendFrame(Stream stream, byte first, byte[] payload)
        {
            var frame = new List<byte> { first };
            if (payload.Length < 126)
            {
                frame.Add((byte)payload.Length);
            }
            else
            {
                frame.Add(126);
                frame.Add((byte)(payload.Length >> 8));
                frame.Add((byte)payload.Length);
            }
            frame.AddRange(payload);
            lock (stream)
            {
                try
                {
                    stream.Write(frame.ToArray(), 0, frame.Count);
                }
                catch (Exception e) when (e is IOException || e is ObjectDisposedException)
                {
                    // the connection is gone; its read loop removes it
                }
            }
        }

        private static byte[] ReadExactly(Stream stream, int count)
        {
            var buffer = new byte[count];
            for (var read = 0; read < count;)
            {
                var n = stream.Read(buffer, read, count - read);
                if (n <= 0) throw new IOException("Connection closed");
                read += n;
            }
            return buffer;
        }

        private static void Respond(Stream stream, string status, object body)
        {
            var json = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(body));
            Write(stream, "HTTP/1.1 " + status + "\r\nContent-Type: application/json; charset=utf-8\r\nContent-Length: " + json.Length + "\r\nConnection: close\r\n\r\n");
            stream.Write(json, 0, json.Length);
        }

        private static void Write(Stream stream, string text)
        {
            var bytes = Encoding.ASCII.GetBytes(text);
            stream.Write(bytes, 0, bytes.Length);
        }
    }
}
