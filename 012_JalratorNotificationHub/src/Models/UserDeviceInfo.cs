using Newtonsoft.Json;
using System;

namespace Jalrator.NotificationHub.Models
{
    /// <summary>
    /// Contains info about a particular device being tracked by the service
    /// </summary>
    [JsonObject]
    public class UserDeviceInfo
    {
        /// <summary>
        /// Free-form device description; no format is enforced by this contract.
        /// </summary>
        [JsonProperty("device_info")]
        public string DeviceInfo { get; set; }

        /// <summary>
        /// Version of the device as informed when it was registered
        /// </summary>
        [JsonProperty("device_version")]
        public string DeviceVersion { get; set; }

        /// <summary>
        /// Indicates whether the device is currently connected to the notification hub
        /// </summary>
        [JsonProperty("is_connected")]
        public bool IsConnected { get; set; }

        /// <summary>
        /// Timestamp when the device was last connected
        /// </summary>
        [JsonProperty("last_connected")]
        public DateTime LastConnected { get; set; }
    }
}
