/*
 * Checks end to end that a hub client connected to an in-process hub server receives a
 * notification pushed for its user, and that a refused token reaches the client as an
 * InvalidTokenException. TestHubClient supplies fixed device and token data and turns its two
 * handler callbacks into TaskCompletionSources. Each test can then await the first notification or
 * error against a timeout. The server is started with port 0, and its validator accepts only the
 * signature "signed-user-1".
 */
using System;
using System.Net;
using System.Threading;
using System.Threading.Tasks;
using Jalrator.NotificationHub.Client;
using Jalrator.NotificationHub.Models;
using Jalrator.ProfitServer.Hub;
using Xunit;

namespace Jalrator.NotificationHub.Client.Tests
{
    public class NotificationHubClientTests
    {
        private class TestHubClient : NotificationHubClient
        {
            /// <summary>
            /// Returned as the token signature, so each test decides whether the server accepts the
            /// client.
            /// </summary>
            private readonly string _signature;
            /// <summary>
            /// Completed by the first notification only; TrySetResult ignores later ones, so a
            /// repeat does not throw inside the client.
            /// </summary>
            public readonly TaskCompletionSource<Notification> Notification = new TaskCompletionSource<Notification>();
            public readonly TaskCompletionSource<Exception> Error = new TaskCompletionSource<Exception>();

            public TestHubClient(string endpointUrl, string signature, CancellationToken cancellationToken) : base(endpointUrl, null, cancellationToken)
            {
                _signature = signature;
            }

            protected override string GetDeviceKey() => "device-1";
            protected override string GetDeviceVersion() => "1.0";
            /// <summary>
            /// The expiry is eight hours ahead, so the token is not stale during the test; only
            /// Signature differs between the two tests.
            /// </summary>
            protected override AuthToken GetToken() => new AuthToken { UserId = "user-1", ExpiresAt = DateTime.UtcNow.AddHours(8), Signature = _signature };

            protected override Task HandleErrorAsync(Exception e)
            {
                Error.TrySetResult(e);
                return Task.CompletedTask;
            }

            protected override Task HandleNotificationAsync(Notification notification)
            {
                Notification.TrySetResult(notification);
                return Task.CompletedTask;
            }
        }

        /// <summary>
        /// The validator returns null to accept a token and an error text to refuse it; a null
        /// token is refused through the null-conditional comparison.
        /// </summary>
        private static NotificationHubServer StartServer() => new NotificationHubServer(0, token => token?.Signature == "signed-user-1" ? null : "Invalid token");

        [Fact]
        public async Task NotificationSentByTheHubReachesTheClient()
        {
            using (var server = StartServer())
            using (var cancellation = new CancellationTokenSource())
            using (var client = new TestHubClient(server.EndpointUrl, "signed-user-1", cancellation.Token))
            {
                // The first connection attempt comes about 5 seconds after construction.
                for (var i = 0; i < 100 && !client.IsConnected; i++)
                {
                    // Polls up to 100 times at 200 ms, about 20 seconds, and goes on even if the
                    // client never connects; the NotifyUser count below then fails the test.
                    await Task.Delay(200);
                }

                // The returned count must be 1, matching the single client connected as user-1.
                Assert.Equal(1, server.NotifyUser("user-1", new Notification { Id = Guid.NewGuid(), Body = "file ready" }));
                // WhenAny against a 10 second delay keeps a lost notification from hanging the
                // test; Assert.Same shows which task finished first.
                Assert.Same(client.Notification.Task, await Task.WhenAny(client.Notification.Task, Task.Delay(10000)));
                Assert.Equal("file ready", (await client.Notification.Task).Body);
                // Cancels the client's token before the using blocks dispose the client and the
                // server.
                cancellation.Cancel();
            }
        }

        [Fact]
        public async Task RefusedTokenReachesTheClientAsInvalidTokenException()
        {
            using (var server = StartServer())
            using (var cancellation = new CancellationTokenSource())
            using (var client = new TestHubClient(server.EndpointUrl, "forged", cancellation.Token))
            {
                // Waits up to 20 seconds, which leaves room for the delayed first connection
                // attempt.
                Assert.Same(client.Error.Task, await Task.WhenAny(client.Error.Task, Task.Delay(20000)));
                var error = Assert.IsType<InvalidTokenException>(await client.Error.Task);
                // The refusal carries HTTP 401 in its error info.
                Assert.Equal(HttpStatusCode.Unauthorized, error.ErrorInfo.StatusCode);
                cancellation.Cancel();
            }
        }
    }
}
