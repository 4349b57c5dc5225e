/*
 * People count event: adds its own integer key to the shared BaseEvent fields.
 */
using System.Diagnostics.Eventing.Reader;

namespace Meldetra.Models.Events
{
    public class PeopleCountEvent : BaseEvent
    {
        public int PeopleCountEventId { get; set; }
    }
}
