/*
 * One camera entry in an EdgeDevice's camera list, with its name, IP and analytics keys mapped
 * from snake_case JSON fields.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Meldetra.Models
{
    public class CameraList
    {
        [JsonProperty("camera_name")]
        public string CameraName { get; set; }

        [JsonProperty("camera_ip")]
        public string CameraIP { get; set; }

        [JsonProperty("analytics")]
        public List<string> Analytics { get; set; }
    }
}
