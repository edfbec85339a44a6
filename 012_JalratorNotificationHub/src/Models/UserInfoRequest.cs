/*
 * Names one user, by the user_id JSON key, whose information is requested.
 */
using Newtonsoft.Json;

namespace Jalrator.NotificationHub.Models
{
    [JsonObject]
    public class UserInfoRequest
    {
        [JsonProperty("user_id")]
        public string UserId { get; set; }
    }
}
