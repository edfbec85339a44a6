/*
 * Shapes an error reply of message, reference id and HTTP status, using JSON keys that match the
 * property names.
 */
using Newtonsoft.Json;
using System.Net;

namespace Jalrator.NotificationHub.Models
{
    [JsonObject("ErrInfo")]
    public class ErrorInfo
    {
        [JsonProperty("Message")]
        public string Message { get; set; }

        [JsonProperty("ReferenceId")]
        public string ReferenceId { get; set; }

        /// <summary>
        /// Enum values equal HTTP codes, e.g. NotFound is 404.
        /// </summary>
        [JsonProperty("StatusCode")]
        public HttpStatusCode StatusCode { get; set; }
    }
}
