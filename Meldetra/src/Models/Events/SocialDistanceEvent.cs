/*
 * Social distance event: adds its own integer key to the shared BaseEvent fields.
 */
using System.Diagnostics.Eventing.Reader;

namespace Meldetra.Models.Events
{
    public class SocialDistanceEvent : BaseEvent
    {
        public int SocialDistanceEventId { get; set; }
    }
}
