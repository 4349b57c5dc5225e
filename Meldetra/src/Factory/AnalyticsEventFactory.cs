/*
 * Maps between the analytics type names used in messages and the event model classes.
 * GetEventObject picks a model by upper-cased name and deserializes the JSON into it, while
 * GetAnalyticsType gives the name back for an event object; StorageService uses the latter to name
 * image folders. Both methods hold the same eighteen names, as do ViewItemPluginFactory and
 * WorkspacePluginFactory, which match them case-sensitively, so a new type needs a case in all
 * four places.
 */
using Newtonsoft.Json;
using Meldetra.Models.Events;
using System;

namespace Meldetra.Factory
{
    public class AnalyticsEventFactory
    {
        /// <summary>
        /// eventType is upper-cased with the invariant culture first, so "lpr" and "Lpr" both pick
        /// LPREvent; a null eventType throws NullReferenceException. An unknown name returns null
        /// rather than throwing, so callers must check the result.
        /// </summary>
        public BaseEvent GetEventObject(string eventType, string analytics)
        {
            switch (eventType.ToUpperInvariant())
            {
                case "CAMERAMASKED":
                    return JsonConvert.DeserializeObject<CameraMaskedEvent>(analytics);

                // Crowding JSON becomes a CrowdingEventMQTT, not the CrowdingEvent type the
                // database context stores; GetAnalyticsType checks for CrowdingEventMQTT in the
                // same way.
                case "CROWDING":
                    return JsonConvert.DeserializeObject<CrowdingEventMQTT>(analytics);

                case "DRIVERONMOBILE":
                    return JsonConvert.DeserializeObject<DriverOnMobileEvent>(analytics);

                case "FR":
                    return JsonConvert.DeserializeObject<FREvent>(analytics);

                case "FIRESMOKEDETECTION":
                    return JsonConvert.DeserializeObject<FireAndSmokeEvent>(analytics);

                case "INTRUDERDETECTION":
                    return JsonConvert.DeserializeObject<IntruderEvent>(analytics);

                case "LINE_CROSSING":
                    return JsonConvert.DeserializeObject<LineCrossingEvent>(analytics);

                case "LOITERINGDETECTION":
                    return JsonConvert.DeserializeObject<LoitteringEvent>(analytics);

                case "LPR":
                    return JsonConvert.DeserializeObject<LPREvent>(analytics);

                case "OBJECTS":
                    return JsonConvert.DeserializeObject<ObjectDetectionEvent>(analytics);

                case "OCCUPANCY":
                    return JsonConvert.DeserializeObject<OccupancyEvent>(analytics);

                case "PEOPLECOUNT":
                    return JsonConvert.DeserializeObject<PeopleCountEvent>(analytics);

                case "RLVD":
                    return JsonConvert.DeserializeObject<RedLightViolationEvent>(analytics);

                case "SOCIALDISTANCEMONITORING":
                    return JsonConvert.DeserializeObject<SocialDistanceEvent>(analytics);

                case "SVD":
                    return JsonConvert.DeserializeObject<SpeedViolationEvent>(analytics);

                case "THERMAL":
                    return JsonConvert.DeserializeObject<ThermalEvent>(analytics);

                case "VEHICLECLASSIFICATION":
                    return JsonConvert.DeserializeObject<VehicleClassificationEvent>(analytics);

                case "VEHICLECOUNT":
                    return JsonConvert.DeserializeObject<VehicleCountEvent>(analytics);

                default:
                    return null;
            }
        }

        /// <summary>
        /// Tests the runtime type with is, so an object of a subclass of a listed type gets that
        /// type's name and the first matching check wins; an LPREvent gives "LPR", which
        /// GetEventObject maps back to LPREvent. Unlike GetEventObject it throws for an unmatched
        /// type, and a null baseEvent fails every check and then throws NullReferenceException when
        /// the message reads EventType.
        /// </summary>
        public string GetAnalyticsType(BaseEvent baseEvent)
        {
            if (baseEvent is CameraMaskedEvent)
            {
                return "CAMERAMASKED";
            }
            else if (baseEvent is CrowdingEventMQTT)
            {
                return "CROWDING";
            }
            else if (baseEvent is DriverOnMobileEvent)
            {
                return "DRIVERONMOBILE";
            }
            else if (baseEvent is FireAndSmokeEvent)
            {
                return "FIRESMOKEDETECTION";
            }
            else if (baseEvent is FREvent)
            {
                return "FR";
            }
            else if (baseEvent is IntruderEvent)
            {
                return "INTRUDERDETECTION";
            }
            else if (baseEvent is LineCrossingEvent)
            {
                return "LINE_CROSSING";
            }
            else if (baseEvent is LoitteringEvent)
            {
                return "LOITERINGDETECTION";
            }
            else if (baseEvent is LPREvent)
            {
                return "LPR";
            }
            else if (baseEvent is ObjectDetectionEvent)
            {
                return "OBJECTS";
            }
            else if (baseEvent is OccupancyEvent)
            {
                return "OCCUPANCY";
            }
            else if (baseEvent is PeopleCountEvent)
            {
                return "PEOPLECOUNT";
            }
            else if (baseEvent is RedLightViolationEvent)
            {
                return "RLVD";
            }
            else if (baseEvent is SocialDistanceEvent)
            {
                return "SOCIALDISTANCEMONITORING";
            }
            else if (baseEvent is SpeedViolationEvent)
            {
                return "SVD";
            }
            else if (baseEvent is ThermalEvent)
            {
                return "THERMAL";
            }
            else if (baseEvent is VehicleClassificationEvent)
            {
                return "VEHICLECLASSIFICATION";
            }
            else if (baseEvent is VehicleCountEvent)
            {
                return "VEHICLECOUNT";
            }
            throw new Exception($"Given analytics type {baseEvent.EventType} is not valid in this context");
        }
    }
}
