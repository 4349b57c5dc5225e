/*
 * FR event: adds its own integer key to the shared BaseEvent fields.
 */
using Newtonsoft.Json;
using System.Diagnostics.Eventing.Reader;

namespace Meldetra.Models.Events
{
    public class FREvent : BaseEvent
    {
        public int FREventId { get; set; }
    }
}
