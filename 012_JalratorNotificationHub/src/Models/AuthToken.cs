/*
 * Carries a token's user id, expiry, token type and signature under snake_case JSON keys.
 */
using Jalrator.NotificationHub.Security;
using Newtonsoft.Json;
using System;

namespace Jalrator.NotificationHub.Models
{
    [JsonObject]
    public class AuthToken
    {
        [JsonProperty("user_id")]
        public string UserId { get; set; }

        [JsonProperty("expires_at")]
        public DateTime ExpiresAt { get; set; }

        [JsonProperty("token_type")]
        public AuthTokenType TokenType { get; set; }

        /// <summary>
        /// Kept as the plain string read from JSON; nothing in this class checks it.
        /// </summary>
        [JsonProperty("signature")]
        public string Signature { get; set; }
    }
}
