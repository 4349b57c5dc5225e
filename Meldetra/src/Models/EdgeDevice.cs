/*
 * One edge device entry in the JSON configuration, with login, address and port. CameraList is
 * excluded from JSON, so it is neither read from nor written to the configuration.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Meldetra.Models
{
    public class EdgeDevice
    {
        [JsonProperty("username")]
        public string Username { get; set; }

        [JsonProperty("password")]
        public string Password { get; set; }

        [JsonProperty("ip_address")]
        public string IPAddress { get; set; }


        [JsonProperty("port")]
        public int Port { get; set; }

        [JsonIgnore]
        public List<CameraList> CameraList { get; set; }
    }
}
