/*
 * Describes a device registration: the user id, the device key and the user's AuthTokenType, all
 * under snake_case JSON keys.
 */
using Jalrator.NotificationHub.Security;
using Newtonsoft.Json;

namespace Jalrator.NotificationHub.Models
{
    [JsonObject]
    public class RegistrationRequest
    {
        [JsonProperty("user_id")]
        public string UserId { get; set; }

        [JsonProperty("device_key")]
        public string DeviceKey { get; set; }

        [JsonProperty("token_type")]
        public AuthTokenType TokenType { get; set; }
    }
}
