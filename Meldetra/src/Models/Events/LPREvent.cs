/*
 * Event carrying a tracker id, plate text and two image fields from JSON. The four path properties
 * have no JSON attribute, so unlike BaseEvent's ignored paths they are still serialized under
 * their property names.
 */
using Newtonsoft.Json;

namespace Meldetra.Models.Events
{
    public class LPREvent : BaseEvent
    {
        public int LPREventId { get; set; }

        [JsonProperty("tracker_id")]
        public int VehicleId { get; set; }

        [JsonProperty("plate")]
        public string VehicleNumber { get; set; }

        [JsonProperty("v_image")]
        public string VehicleImage { get; set; }

        [JsonProperty("lpimage")]
        public string LPImage { get; set; }

        public string RelativeVehicleImagePath { get; set; }

        public string RelativeLPImagePath { get; set; }

        public string AbsoluteVehicleImagePath { get; set; }

        public string AbsoluteLPImagePath { get; set; }
    }
}
