/*
 * Vehicle count event: adds its own integer key to the shared BaseEvent fields.
 */
using Newtonsoft.Json;
using System.Diagnostics.Eventing.Reader;

namespace Meldetra.Models.Events
{
    public class VehicleCountEvent : BaseEvent
    {
        public int VehicleCountEventId { get; set; }
    }
}
