/*
 * Keeps a SignalR hub connection open for a device and passes each notification pushed under
 * "NotifyUser" to the subclass. The constructor wires the connection events and starts a
 * background loop that checks the connection every five seconds and calls ConnectAsync whenever it
 * finds it Disconnected. ConnectAsync lets one attempt run at a time through a semaphore and adds
 * a random wait before every attempt after the first. It then fetches a token, arms a one-shot
 * expiry timer, sends the token and device data as headers and starts a WebSocket transport.
 * Failures from a start attempt or from the live connection go through HandleErrorInternalAsync,
 * which sorts them, reports, ignores or waits them out, and says whether the subclass still needs
 * the raw exception.
 */
using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using Jalrator.NotificationHub.Client.Transports;
using Jalrator.NotificationHub.Models;
using Microsoft.AspNet.SignalR.Client;
using Microsoft.AspNet.SignalR.Client.Transports;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using SuperSocket.ClientEngine;
using System.Net;
using System.Net.NetworkInformation;
using WebSocket4Net;
using HttpClientException = Microsoft.AspNet.SignalR.Client.HttpClientException;
using SocketException = System.Net.Sockets.SocketException;

namespace Jalrator.NotificationHub.Client
{
    /// <summary>
    /// Subclasses supply the device key, version and token, and receive notifications and every
    /// reported error, including the typed token exceptions raised here.
    /// </summary>
    public abstract class NotificationHubClient : IDisposable
    {
        #region Fields

        /// <summary>
        /// This token ends the polling loop and cuts short every wait and semaphore wait; once it
        /// is canceled, no further connection attempts are made.
        /// </summary>
        private readonly CancellationToken _cancellationToken;
        private readonly HubConnection _hubConnection;
        /// <summary>
        /// Lets one connection attempt run at a time; every exit path after a successful WaitAsync
        /// releases it.
        /// </summary>
        private readonly SemaphoreSlim _connectingLock = new SemaphoreSlim(1, 1);
        /// <summary>
        /// Counts failures that match no known case; only a successful Start resets it, and
        /// HandleErrorInternalAsync uses it to pick the backoff.
        /// </summary>
        private int _unknownErrorCounter;
        private Timer _tokenExpiredTimer;
        private readonly object _lockObject = new object();
        private bool _isDisposed;
        /// <summary>
        /// Only the first attempt skips the random wait; the count is never reset.
        /// </summary>
        private int _connectCounter = 0;
        #endregion



        #region Constructors

        protected NotificationHubClient(string endpointUrl, IWebProxy webProxy, CancellationToken cancellationToken)
        {
            _cancellationToken = cancellationToken;

            // The suffix is appended as is, so an endpoint URL ending in a slash produces "//hub".
            var hubUrl = endpointUrl + "/hub";

            _hubConnection = new HubConnection(hubUrl) {Proxy = webProxy};
            _hubConnection.Reconnecting += HubConnectionOnReconnecting;
            _hubConnection.Reconnected += HubConnectionOnReconnected;
            _hubConnection.Closed += HubConnectionOnClosed;
            _hubConnection.Error += HubConnectionOnError;

            var hubProxy = _hubConnection.CreateHubProxy("NotificationHub");
            hubProxy.On("NotifyUser", (Notification notification) =>
            {
                // The handler runs on the thread pool and its task is not awaited, so the SignalR
                // callback returns at once, whatever the subclass does.
                Task.Run(async () => await HandleNotificationAsync(notification));
            });
            // Starts the polling loop, which runs until the token is canceled or the client is
            // disposed.
            Task.Factory.StartNew(CheckConnection, _cancellationToken);
        }

        #endregion

        #region IDisposable - implementation

        /// <summary>
        /// Checks the flag outside the lock and again inside it, so two concurrent Dispose calls
        /// stop and unhook only once; the finalizer path (disposing false) does nothing.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (_isDisposed)
            {
                return;
            }

            if (disposing)
            {
                lock (_lockObject)
                {
                    if (_isDisposed)
                    {
                        return;
                    }

                    Disconnect();
                    _hubConnection.Reconnecting -= HubConnectionOnReconnecting;
                    _hubConnection.Reconnected -= HubConnectionOnReconnected;
                    _hubConnection.Closed -= HubConnectionOnClosed;
                    _hubConnection.Error -= HubConnectionOnError;

                    _tokenExpiredTimer?.Dispose();
                    _connectingLock.Dispose();

                    // The polling loop reads this flag at the top of each pass, so it exits after
                    // at most one more five-second wait.
                    _isDisposed = true;
                }
            }
        }

        /// <summary>Stops the client connection if still connected.</summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        // Use C# destructor syntax for finalization code.
        ~NotificationHubClient ()
        {
            Dispose(false);
        }

        #endregion

        #region Properties

        /// <summary>
        /// Only Connected counts; Connecting and Reconnecting report false.
        /// </summary>
        public bool IsConnected => _hubConnection.State == ConnectionState.Connected;

        #endregion

        #region Abstract methods

        protected abstract string GetDeviceKey();

        protected abstract string GetDeviceVersion();

        protected abstract AuthToken GetToken();

        protected abstract Task HandleErrorAsync(Exception e);

        protected abstract Task HandleNotificationAsync(Notification notification);

        #endregion

        #region Methods

        protected async Task ConnectAsync()
        {
            // Returns before taking the lock, so the next poll simply tries again.
            if (!InternetHelper.IsOnline)
            {
                return;
            }
            
            // Runs before the lock is taken, so it also stops a connection that another attempt is
            // still starting.
            if (_hubConnection.State != ConnectionState.Disconnected)
            {
                Disconnect();
            }

            // If the token is canceled, WaitAsync throws before the lock is taken, so nothing has
            // to be released; the poller catches the exception.
            await _connectingLock.WaitAsync(_cancellationToken);

            if (_cancellationToken.IsCancellationRequested)
            {
                return;
            }

            // Another caller may have connected while this one waited for the lock.
            if (_hubConnection.State != ConnectionState.Disconnected)
            {
                _connectingLock.Release();
                return;
            }

            if(_connectCounter > 0)
            {
                try
                {
                    // Random.Next excludes its upper bound, so the wait is 5 to 89 whole seconds;
                    // cancellation throws into the catch below, which releases the lock.
                    await Task.Delay(new Random().Next(5, 90) * 1000, _cancellationToken);

                    if (_cancellationToken.IsCancellationRequested)
                    {
                        _connectingLock.Release();
                        return;
                    }
                }
                catch (Exception)
                {
                    _connectingLock.Release();
                    return;
                }
            }

            // Counted before the attempt, so even if the first attempt fails, every later one is
            // delayed.
            _connectCounter++;

            try
            {

                var authToken = GetToken();

                _tokenExpiredTimer?.Dispose();
                // The timer fires one hour before ExpiresAt, which is compared with UTC now: a
                // token that expires in three hours fires in two, and one that expires within the
                // hour fires at once.
                var expireTimeSpan = authToken.ExpiresAt - DateTime.UtcNow.AddHours(1);
                if (expireTimeSpan < TimeSpan.Zero)
                {
                    expireTimeSpan = TimeSpan.Zero;
                }
                // An infinite period makes the timer fire once; each attempt replaces it.
                _tokenExpiredTimer = new Timer(TokenExpired, null, expireTimeSpan, Timeout.InfiniteTimeSpan);

                // Clearing first stops headers from an earlier attempt piling up; the whole token
                // object is sent as JSON.
                _hubConnection.Headers.Clear();
                var authTokenJson = JsonConvert.SerializeObject(authToken);
                _hubConnection.Headers.Add("X-notification-token", authTokenJson);
                _hubConnection.Headers.Add("X-notification-devicekey", GetDeviceKey());
                _hubConnection.Headers.Add("X-notification-deviceversion", GetDeviceVersion());
                _hubConnection.Headers.Add("X-notification-deviceinfo", GetDeviceInfo());

                try
                {
                    await _hubConnection.Start(WebSocketTransportFactory.Create());
                    _unknownErrorCounter = 0;
                }
                catch (Exception ex)
                {
                    // If the internal handler returns false or throws, the subclass gets the raw
                    // exception unless cancellation was requested; an exception thrown there still
                    // leaves ConnectAsync.
                    bool handled = false;

                    try
                    {
                        handled = await HandleErrorInternalAsync(ex);
                    }
                    finally
                    {
                        if (!_cancellationToken.IsCancellationRequested && !handled)
                        {
                            await HandleErrorAsync(ex);
                        }
                    } 
                }
            }
            finally
            {
                // The lock is held through the error handling too, so its one-minute or
                // fifteen-minute waits block other attempts.
                _connectingLock.Release();
            }
        }

        private async Task CheckConnection()
        {
            while (true)
            {
                if (_isDisposed)
                {
                    return;
                }

                try
                {
                    // Cancellation ends the loop here; a Disconnected state is the only case that
                    // triggers a new attempt.
                    await Task.Delay(TimeSpan.FromSeconds(5), _cancellationToken);
                }
                catch (TaskCanceledException) // das tut die while schleife aber auch komplett beenden
                {
                    break;
                }

                switch (_hubConnection.State)
                {
                    case ConnectionState.Connecting:
                    case ConnectionState.Connected:
                    case ConnectionState.Reconnecting:
                        break;
                    case ConnectionState.Disconnected:
                        try
                        {
                            // ConnectAsync exceptions, including a canceled lock wait, are
                            // swallowed so the loop keeps polling.
                            await ConnectAsync();
                        }
                        catch (Exception)
                        {
                            // the next poll tries again
                        }
                        break;
                }
            }
        }

        private void Disconnect()
        {
            _hubConnection.Stop();
        }

        /// <summary>
        /// Builds a one-line JSON object with the OS version, machine name, user domain and user
        /// name for the deviceinfo header.
        /// </summary>
        private static string GetDeviceInfo()
        {
            var obj = new JObject
            {
                new JProperty("OSVersion", Environment.OSVersion.ToString()),
                new JProperty("MachineName", Environment.MachineName),
                new JProperty("DomainName", Environment.UserDomainName),
                new JProperty("UserName", Environment.UserName),
            };

            return obj.ToString(Formatting.None);
        }

        /// <summary>
        /// Returns true when the error was reported, deliberately ignored, waited out or cut short
        /// by cancellation; it returns false only for unknown errors, after their backoff, so the
        /// caller passes the raw exception on.
        /// </summary>
        private async Task<bool> HandleErrorInternalAsync(Exception ex)
        {
            if (_cancellationToken.IsCancellationRequested)
            {
                return true;
            }

            // Covers HTTP failures that carry a response body; the server's JSON error message is
            // checked first.
            if (ex is HttpClientException httpClientException && httpClientException.Response?.Content != null)
            {
                var responseString = await httpClientException.Response.Content.ReadAsStringAsync();

                if (!string.IsNullOrEmpty(responseString))
                {
                    ErrorInfo errorInfo;

                    try
                    {
                        // A body that is not valid JSON leaves errorInfo null and falls through to
                        // the status code checks.
                        errorInfo = JsonConvert.DeserializeObject<ErrorInfo>(responseString);
                    }
                    catch (Exception)
                    {
                        errorInfo = null;
                    }

                    if (errorInfo != null)
                    {
                        // Known messages are matched case-insensitively and reported as typed
                        // exceptions, so the subclass can react to token problems.
                        if (string.Equals(errorInfo.Message, "Invalid token", StringComparison.OrdinalIgnoreCase))
                        {
                            await HandleErrorAsync(new InvalidTokenException(errorInfo));
                            return true;
                        }

                        if (string.Equals(errorInfo.Message, "Token not found", StringComparison.OrdinalIgnoreCase))
                        {
                            await HandleErrorAsync(new TokenNotFoundException(errorInfo));
                            return true;
                        }

                        if (string.Equals(errorInfo.Message, "Unauthorized", StringComparison.OrdinalIgnoreCase))
                        {
                            await HandleErrorAsync(new UnauthorizedException(errorInfo));
                            return true;
                        }
                    }
                }

                var statusCode = httpClientException.Response.StatusCode;

                // 404 and 503 are ignored without a report; any other status is reported with the
                // body text.
                if (statusCode == System.Net.HttpStatusCode.NotFound || statusCode == System.Net.HttpStatusCode.ServiceUnavailable)
                {
                    // niet te loggen, want dit geeft irritante loggings
                    return true;
                }

                await HandleErrorAsync(new Exception("Unknown HttpClientException: " + responseString, httpClientException));

                return true;
            }

            // GetBaseException reaches the innermost exception; a response that is not an HTTP one
            // skips the status check and is always reported with its body.
            if (ex.GetBaseException() is WebException webException && webException.Response != null)
            {
                if (webException.Response is HttpWebResponse statusCodeResponse)
                {
                    var statusCode = statusCodeResponse.StatusCode;

                    if (statusCode == System.Net.HttpStatusCode.NotFound || statusCode == System.Net.HttpStatusCode.ServiceUnavailable)
                    {
                        // niet te loggen, want dit geeft irritante loggings
                        return true;
                    }
                }

                var responseString = string.Empty;

                using (var responseStream = webException.Response.GetResponseStream())
                {
                    if (responseStream != null)
                    {
                        using (var reader = new StreamReader(responseStream))
                        {
                            responseString = await reader.ReadToEndAsync();
                        }
                    }
                }

                // The status is reported by its WebExceptionStatus enum name.
                await HandleErrorAsync(new Exception("Unknown WebException: " + responseString + " with status " + Enum.GetName(typeof(WebExceptionStatus), webException.Status), webException));
                return true;
            }

            // A timeout is waited out for a minute and not reported; when called from
            // ConnectAsync, the lock is held during this wait.
            if (ex is TimeoutException)
            {
                try
                {
                    await Task.Delay(TimeSpan.FromMinutes(1), _cancellationToken);
                }
                catch (TaskCanceledException)
                {
                    // niet erg
                }

                return true;
            }

            if (ex.GetBaseException() is SocketException socketException)
            {
                // Aborted and reset connections are ignored, a timeout waits a minute, and any
                // other code is reported by its SocketError name.
                switch (socketException.SocketErrorCode)
                {
                    case System.Net.Sockets.SocketError.ConnectionAborted:
                    case System.Net.Sockets.SocketError.ConnectionReset:
                        // komt voor als de server weg is, dus niet alarmeren
                        return true;
                    case System.Net.Sockets.SocketError.TimedOut:
                        try
                        {
                            await Task.Delay(TimeSpan.FromMinutes(1), _cancellationToken);
                        }
                        catch (TaskCanceledException)
                        {
                            // niet erg
                        }

                        return true;
                    default:
                        await HandleErrorAsync(new Exception("Unhandled SocketException '" + Enum.GetName(typeof(System.Net.Sockets.SocketError), socketException.SocketErrorCode) + "'", socketException));
                        return true;
                }
            }

            // Backoff for unknown errors: failures 1 to 10 wait that many seconds (the fourth
            // waits 4 s), 11 to 20 wait three minutes, and later ones wait fifteen minutes.
            _unknownErrorCounter++;

            try
            {
                if (_unknownErrorCounter > 20)
                {
                    await Task.Delay(TimeSpan.FromMinutes(15), _cancellationToken);
                }
                else if (_unknownErrorCounter > 10)
                {
                    await Task.Delay(TimeSpan.FromMinutes(3), _cancellationToken);
                }
                else
                {
                    await Task.Delay(TimeSpan.FromSeconds(_unknownErrorCounter), _cancellationToken);
                }
            }
            catch (TaskCanceledException)
            {
                // Cancellation counts as handled, so nothing is reported during shutdown.
                return true;
            }

            return false;
        }

        /// <summary>
        /// Does nothing; reconnecting after a close is left to the polling loop.
        /// </summary>
        private static void HubConnectionOnClosed()
        {
            // end of the world
        }

        /// <summary>
        /// Errors from the live connection get the same sorting and fallback as a failed start;
        /// because the method is async void, the event returns before the handling finishes, and
        /// the lock is not held.
        /// </summary>
        private async void HubConnectionOnError(Exception ex)
        {
            bool handled = false;

            try
            {
                handled = await HandleErrorInternalAsync(ex);
            }
            finally
            {
                if (!_cancellationToken.IsCancellationRequested && !handled)
                {
                    await HandleErrorAsync(ex);
                }
            }        
        }

        private static void HubConnectionOnReconnected()
        {
            // everything is wonderful
        }

        private static void HubConnectionOnReconnecting()
        {
            // everything is bad, but will (hopefully) fix itself
        }

        /// <summary>
        /// Only reports expiry to the subclass without awaiting it; the token itself is fetched
        /// again only on the next ConnectAsync.
        /// </summary>
        private void TokenExpired(object state)
        {
            HandleErrorAsync(new TokenExpiredException());
        }
        #endregion
    }
}
