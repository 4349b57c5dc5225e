/*
 * A camera as listed in an edge device's config reply: id, name, IP address and the analytics it
 * runs, each with its own topic.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Meldetra.Services.MQTT
{
    public class Cameraconfig
    {
        [JsonProperty("id")]
        public string Id { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("ip_address")]
        public string IpAddress { get; set; }

        [JsonProperty("analytics_details")]
        public List<AnalyticsDetail> AnalyticsDetails { get; set; }
    }
}
