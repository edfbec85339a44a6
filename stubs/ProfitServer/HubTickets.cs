// Stand-in for the Profit server's notification hub tickets: a signed 012 AuthToken for a user,
// handed out by GetNotificationHubTicket and checked by the hub on every request.
using System;
using System.Security.Cryptography;
using System.Text;
using Jalrator.NotificationHub.Models;
using Jalrator.NotificationHub.Security;

namespace Jalrator.ProfitServer
{
    public class HubTickets
    {
        private readonly byte[] _key = Guid.NewGuid().ToByteArray();

        // Longer than the hour before expiry at which 001 renews its ticket.
        public TimeSpan Lifetime { get; set; } = TimeSpan.FromHours(8);

        public AuthToken Create(string user)
        {
            var token = new AuthToken { UserId = user, ExpiresAt = DateTime.UtcNow.Add(Lifetime), TokenType = AuthTokenType.CommunicationCenterUser };
            token.Signature = Sign(token);
            return token;
        }

        /// <summary>Null when the hub may accept the token, else the refusal the hub answers.</summary>
        public string Check(AuthToken token)
        {
            if (token?.UserId == null || token.Signature == null)
            {
                return "Unauthorized";
            }

            if (token.Signature != Sign(token) || token.ExpiresAt < DateTime.UtcNow)
            {
                return "Invalid token";
            }

            return null;
        }

        private string Sign(AuthToken token)
        {
            using (var hmac = new HMACSHA256(_key))
            {
                var text = token.UserId + "|" + token.ExpiresAt.ToUniversalTime().Ticks + "|" + (int)token.TokenType;
                return Convert.ToBase64String(hmac.ComputeHash(Encoding.UTF8.GetBytes(text)));
            }
        }
    }
}
