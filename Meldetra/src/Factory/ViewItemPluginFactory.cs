/*
 * Builds the VideoOS client view item plugin that shows one analytics type, chosen by the same
 * names AnalyticsEventFactory uses.
 */
using VideoOS.Platform.Client;

namespace Meldetra.Factory
{
    public class ViewItemPluginFactory
    {
        /// <summary>
        /// The match is case-sensitive with no upper-casing, unlike
        /// AnalyticsEventFactory.GetEventObject: "LPR" gives a new MeldetraLPRViewItemPlugin but
        /// "lpr" returns null. A null or unknown name reaches the default case and returns null,
        /// and each call builds a new instance. WorkspacePluginFactory takes a ViewItemPlugin as
        /// its second argument, so callers typically get one here first for the same name.
        /// </summary>
        public ViewItemPlugin GetViewItemPlugin(string analyticsType)
        {
            switch (analyticsType)
            {
                case "CAMERAMASKED":
                    return new Client.CameraMasked.MeldetraCameraMaskedViewItemPlugin();

                case "CROWDING":
                    return new Client.Crowding.MeldetraCrowdingViewItemPlugin();

                case "DRIVERONMOBILE":
                    return new Client.DriverOnMobile.MeldetraDriverOnMobileViewItemPlugin();

                case "FIRESMOKEDETECTION":
                    return new Client.FireAndSmoke.MeldetraFireAndSmokeViewItemPlugin();

                case "FR":
                    return new Client.FR.MeldetraFRViewItemPlugin();

                case "INTRUDERDETECTION":
                    return new Client.Intruder.MeldetraIntruderViewItemPlugin();

                case "LINE_CROSSING":
                    return new Client.LineCrossing.MeldetraLineCrossingViewItemPlugin();

                case "LOITERINGDETECTION":
                    return new Client.Loittering.MeldetraLoitteringViewItemPlugin();

                case "LPR":
                    return new Client.LPR.MeldetraLPRViewItemPlugin();

                case "OBJECTS":
                    return new Client.ObjectDetection.MeldetraObjectDetectionViewItemPlugin();

                case "OCCUPANCY":
                    return new Client.Occupancy.MeldetraOccupancyViewItemPlugin();

                case "PEOPLECOUNT":
                    return new Client.PeopleCount.MeldetraPeopleCountViewItemPlugin();

                case "RLVD":
                    return new Client.RedLightViolation.MeldetraRedLightViolationViewItemPlugin();

                case "SOCIALDISTANCEMONITORING":
                    return new Client.SocialDistance.MeldetraSocialDistanceViewItemPlugin();

                case "SVD":
                    return new Client.SpeedViolation.MeldetraSpeedViolationViewItemPlugin();

                case "THERMAL":
                    return new Client.Thermal.MeldetraThermalViewItemPlugin();

                case "VEHICLECLASSIFICATION":
                    return new Client.VehicleClassification.MeldetraVehicleClassificationViewItemPlugin();

                case "VEHICLECOUNT":
                    return new Client.VehicleCount.MeldetraVehicleCountViewItemPlugin();

                default:
                    return null;
            }
        }
    }
}
