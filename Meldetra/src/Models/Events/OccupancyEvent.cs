/*
 * Occupancy event whose "occupancy" JSON array becomes Zones. Each zone is a named count with its
 * own key and a back reference to the event that owns it.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Diagnostics.Eventing.Reader;

namespace Meldetra.Models.Events
{
    public class OccupancyEvent : BaseEvent
    {
        public int OccupancyEventId { get; set; }

        [JsonProperty("occupancy")]
        public virtual ICollection<Zone> Zones { get; set; }
    }

    public class Zone
    {
        public int ZoneId { get; set; }

        [JsonProperty("name")]
        public string ZoneName { get; set; }

        [JsonProperty("count")]
        public int Count { get; set; }

        public virtual OccupancyEvent OccupancyEvent { get; set; }
    }
}
