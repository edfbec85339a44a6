using System;
using System.Threading;
using System.Threading.Tasks;
using Jalrator.NotificationHub.Client;
using Jalrator.NotificationHub.Models;
using Jalrator.Profit.Office.Client;

namespace Jalrator.Profit.Office.PCC
{
    /// <summary>
    /// The notification hub connection of one environment. Its ticket (from the environment's
    /// OSC service) gives the hub's endpoint and the token the connection presents.
    /// </summary>
    internal sealed class EnvironmentHubClient : NotificationHubClient
    {
        private static readonly TimeSpan TicketRetryDelay = TimeSpan.FromSeconds(30);

        private readonly NotificationManager _notificationManager;
        private readonly EnvironmentSetting _environmentSetting;
        private readonly CancellationToken _cancellationToken;
        private NotificationHubTicket _ticket;

        private EnvironmentHubClient(NotificationManager notificationManager, EnvironmentSetting environmentSetting,
            NotificationHubTicket ticket, CancellationToken cancellationToken)
            : base(ticket.EndpointUrl, environmentSetting.GetWebProxy(), cancellationToken)
        {
            _notificationManager = notificationManager;
            _environmentSetting = environmentSetting;
            _ticket = ticket;
            _cancellationToken = cancellationToken;
        }

        /// <summary>
        /// Fetches a ticket, retrying until one comes, and creates the connection; returns null
        /// when cancelled first. An UnrecoverableConnectionException goes up to the caller.
        /// </summary>
        internal static async Task<EnvironmentHubClient> CreateAsync(NotificationManager notificationManager,
            EnvironmentSetting environmentSetting, CancellationToken cancellationToken)
        {
            var ticket = await LoadTicketAsync(environmentSetting, cancellationToken);

            if (ticket == null)
            {
                return null;
            }

            return new EnvironmentHubClient(notificationManager, environmentSetting, ticket, cancellationToken);
        }

        private static async Task<NotificationHubTicket> LoadTicketAsync(EnvironmentSetting environmentSetting,
            CancellationToken cancellationToken)
        {
            while (!cancellationToken.IsCancellationRequested)
            {
                var ticket = await NotificationHubTicket.LoadAsync(DeviceKey, environmentSetting, cancellationToken);

                if (ticket != null)
                {
                    return ticket;
                }

                try
                {
                    await Task.Delay(TicketRetryDelay, cancellationToken);
                }
                catch (TaskCanceledException)
                {
                    break;
                }
            }

            return null;
        }

        /// <summary>
        /// The key of this device: one per machine and user.
        /// </summary>
        private static string DeviceKey => Environment.MachineName + "\\" + Environment.UserName;

        protected override string GetDeviceKey()
        {
            return DeviceKey;
        }

        protected override string GetDeviceVersion()
        {
            return new ClientVersion().ToVersion().ToString();
        }

        protected override AuthToken GetToken()
        {
            return _ticket.Token;
        }

        /// <summary>
        /// A token the hub refuses, or one about to expire, is replaced by a new ticket's token
        /// and the connection is made again; other errors are logged.
        /// </summary>
        protected override async Task HandleErrorAsync(Exception e)
        {
            if (e is TokenExpiredException || e is InvalidTokenException || e is TokenNotFoundException)
            {
                try
                {
                    var ticket = await LoadTicketAsync(_environmentSetting, _cancellationToken);

                    if (ticket != null)
                    {
                        _ticket = ticket;
                        // Not awaited: this may run inside ConnectAsync, which holds its lock.
                        _ = Task.Run(ConnectAsync);
                    }
                }
                catch (UnrecoverableConnectionException exception)
                {
                    WriteLog.WriteErrorLog("Failed receiving notification hub ticket! Not retrying this connection is unrecoverable", exception);
                }

                return;
            }

            WriteLog.WriteErrorLog("Notification hub error for environment " + _environmentSetting.EnvironmentId, e);
        }

        protected override Task HandleNotificationAsync(Notification notification)
        {
            return _notificationManager.HandleNotificationAsync(_environmentSetting, notification);
        }
    }
}
