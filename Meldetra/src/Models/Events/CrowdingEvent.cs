/*
 * Crowding events in two shapes. CrowdingEvent holds one named status with its own key.
 * CrowdingEventMQTT matches a payload that carries a camera id and a list of named statuses, each
 * read into Crowding.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Diagnostics.Eventing.Reader;

namespace Meldetra.Models.Events
{
    public class CrowdingEvent : BaseEvent
    {
        public int CrowdingEventId { get; set; }
        public string Name { get; set; }
        public int Status { get; set; }
    }

    public class CrowdingEventMQTT : BaseEvent
    {
        [JsonProperty("cam_id")]
        public int CameraId { get; set; }

        [JsonProperty("crowding")]
        public List<Crowding> CrowdingDetails { get; set; }
    }

    public class Crowding
    {
        [JsonProperty("name")]
        public string Name { get; set; }
        [JsonProperty("status")]
        public int Status { get; set; }
    }
}
