/*
 * Gets a notification hub ticket for a device from OSCClient and parses it. The ticket is XML
 * whose root holds an endpointurl element and a token element carrying JSON for an AuthToken.
 * LoadAsync returns null when the request is cancelled or no ticket arrives. If the parsed token
 * has already expired, it asks for a ticket once more.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using System.Xml.Linq;
using Jalrator.NotificationHub.Models;
using Jalrator.Profit.Office.Client;
using Newtonsoft.Json;

namespace Jalrator.Profit.Office.PCC
{
    internal class NotificationHubTicket
    {
        private NotificationHubTicket(string ticket)
        {
            XDocument document = XDocument.Parse(ticket);

            if (document.Root != null)
            {
                EndpointUrl = document.Root.Element("endpointurl").Value;
                var tokenString = document.Root.Element("token").Value;

                Token = JsonConvert.DeserializeObject<AuthToken>(tokenString);
            }
        }

        internal static async Task<NotificationHubTicket> LoadAsync(string deviceKey
            , EnvironmentSetting environmentSetting, CancellationToken cancellationToken)
        {
            var ticket = await GetNewTicketAsync(deviceKey, environmentSetting, cancellationToken);

            if (cancellationToken.IsCancellationRequested)
            {
                return null;
            }

            if (ticket == null)
            {
                return null;
            }

            var hubTicket = new NotificationHubTicket(ticket);

            // Only one retry is made. If the second request returns null, the expired ticket is
            // returned, and a second ticket is not itself checked for expiry.
            if (hubTicket.IsExpired)
            {
                ticket = await GetNewTicketAsync(deviceKey, environmentSetting, cancellationToken);

                if (ticket != null)
                {
                    hubTicket = new NotificationHubTicket(ticket);
                }
            }

            return hubTicket;
        }

        internal string EndpointUrl { get; private set; }
        /// <summary>
        /// Compares against DateTime.UtcNow, so ExpiresAt is treated as a UTC time.
        /// </summary>
        internal bool IsExpired => Token.ExpiresAt < DateTime.UtcNow;
        internal AuthToken Token { get; }

        /// <summary>
        /// The OSC call runs synchronously and its result is wrapped with Task.FromResult.
        /// UnrecoverableConnectionException reaches the caller. Any other exception yields a null
        /// ticket and is logged only when cancellation was not requested.
        /// </summary>
        private static Task<string> GetNewTicketAsync(string deviceKey, EnvironmentSetting environmentSetting, CancellationToken cancellationToken)
        {
            string ticket = null;
            try
            {
                using (var osc = new OSCClient(environmentSetting))
                {
                    ticket = osc.GetNotificationHubTicket(deviceKey);
                }
                
            }
            catch (UnrecoverableConnectionException)
            {
                throw;
            }
            catch (Exception ex)
            {
                if (!cancellationToken.IsCancellationRequested)
                {
                    WriteLog.WriteErrorLog("Failed receiving notification hub ticket!", ex);
                }
            }

            return Task.FromResult(ticket);
        }
    }
}
