/*
 * Line-crossing event with a camera id and per-line counts read from the "entry_exit" JSON array.
 * Each LineCrossingZone has its own key, a name, a count and a back reference to its event.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Meldetra.Models.Events
{
    public class LineCrossingEvent : BaseEvent
    {
        public int LineCrossingEventId { get; set; }

        [JsonProperty("cam_id")]
        public int CameraId { get; set; }

        [JsonProperty("entry_exit")]
        public virtual ICollection<LineCrossingZone> LineCrossingZones { get; set; }
    }

    public class LineCrossingZone
    {
        public int LineCrossingZoneId { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("count")]
        public int Count { get; set; }

        public virtual LineCrossingEvent LineCrossingEvent { get; set; }
    }
}
