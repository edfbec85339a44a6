/*
 * Holds one notification's Guid id and text body under the JSON keys id and body.
 */
using Newtonsoft.Json;
using System;

namespace Jalrator.NotificationHub.Models
{
    [JsonObject]
    public class Notification
    {
        [JsonProperty("id")]
        public Guid Id { get; set; }

        [JsonProperty("body")]
        public string Body { get; set; }
    }
}
