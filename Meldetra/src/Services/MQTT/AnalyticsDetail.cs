/*
 * One analytics entry of a camera: its type name and the MQTT topic carrying its events.
 */
using Newtonsoft.Json;

namespace Meldetra.Services.MQTT
{
    public class AnalyticsDetail
    {
        [JsonProperty("type")]
        public string Type { get; set; }

        [JsonProperty("topic")]
        public string Topic { get; set; }
    }
}
