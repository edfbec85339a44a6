/*
 * Pairs a target user id with the nested Notification object meant for that user.
 */
using Newtonsoft.Json;

namespace Jalrator.NotificationHub.Models
{
    [JsonObject]
    public class NotificationRequest
    {
        [JsonProperty("to_user_id")]
        public string ToUserId { get; set; }

        [JsonProperty("notification")]
        public Notification Notification { get; set; }
    }
}
