using Jalrator.NotificationHub.Security;
using Newtonsoft.Json;

namespace Jalrator.NotificationHub.Models
{
    /// <summary>
    /// Contains information about a particular user informed in a token passed in the request.
    /// </summary>
    [JsonObject]
    public class TokenUserInfos
    {
        /// <summary>
        /// Devices registered for the user; may be null when absent from JSON.
        /// </summary>
        [JsonProperty("devices")]
        public UserDeviceInfo[] Devices { get; set; }

        /// <summary>
        /// Serialized after devices in declaration order, though readers should not rely on order.
        /// </summary>
        [JsonProperty("user_id")]
        public string UserId { get; set; }
    }
}
