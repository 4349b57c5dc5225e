/*
 * Fields shared by every event class in this namespace, mapped from snake_case JSON; each event
 * type derives from it.
 */
using Newtonsoft.Json;
using System;

namespace Meldetra.Models.Events
{
    public class BaseEvent
    {
        [JsonProperty("id")]
        public int EventId { get; set; }

        [JsonProperty("camera_name")]
        public string CameraName { get; set; }

        [JsonProperty("ip_address")]
        public string IPAddress { get; set; }

        [JsonProperty("event_type")]
        public string EventType { get; set; }


        [JsonProperty("date_time")]
        public DateTime DateTime { get; set; }

        [JsonProperty("image")]
        public string Image { get; set; }

        /// <summary>
        /// The two image paths are excluded from JSON, so they never come from an incoming payload
        /// and are not written back out.
        /// </summary>
        [JsonIgnore]
        public string AbsoluteImagePath { get; set; }

        [JsonIgnore]
        public string RelativeImagePath { get; set; }

        [JsonProperty("video_link")]
        public string VideoLink { get; set; }

        [JsonProperty("sync_status")]
        public string SyncStatus { get; set; }
    }
}
