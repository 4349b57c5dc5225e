/*
 * Camera-masked event: adds its own integer key to the shared BaseEvent fields.
 */
using Newtonsoft.Json;

namespace Meldetra.Models.Events
{
    public class CameraMaskedEvent : BaseEvent
    {
        public int CameraMaskedEventId { get; set; }
    }
}
