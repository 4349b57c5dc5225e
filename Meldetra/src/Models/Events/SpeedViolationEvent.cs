/*
 * Speed violation event: adds its own integer key to the shared BaseEvent fields.
 */
using Newtonsoft.Json;
using System.Diagnostics.Eventing.Reader;

namespace Meldetra.Models.Events
{
    public class SpeedViolationEvent : BaseEvent
    {
        public int SpeedViolationEventId { get; set; }
    }
}
