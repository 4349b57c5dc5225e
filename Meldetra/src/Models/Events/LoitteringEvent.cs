/*
 * Loitering event: adds its own integer key to the shared BaseEvent fields.
 */
using Newtonsoft.Json;
using System.Diagnostics.Eventing.Reader;

namespace Meldetra.Models.Events
{
    public class LoitteringEvent : BaseEvent
    {
        public int LoitteringEventId { get; set; }
    }
}
