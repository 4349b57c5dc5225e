/*
 * Root of the JSON configuration, holding the storage path, the maximum event count, the selected
 * analytics keys and the edge device list.
 */
using System.Collections.Generic;
using Meldetra.Services.MQTT;
using Newtonsoft.Json;

namespace Meldetra.Models
{
    public class Config
    {
        [JsonProperty("storage_path")]
        public string StoragePath { get; set; }

        [JsonProperty("max_events")]
        public int MaxEvents { get; set; }

        [JsonProperty("analytics_type")]
        public List<string> AnalyticsType { get; set; }

        [JsonProperty("edge_devices")]
        public List<EdgeDevice> EdgeDevices { get; set; }
    }
}
