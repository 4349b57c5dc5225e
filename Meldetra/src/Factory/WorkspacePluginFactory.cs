/*
 * Builds the VideoOS client workspace plugin for one analytics type, handing it a view item plugin
 * such as one ViewItemPluginFactory made for the same name.
 */
using VideoOS.Platform.Client;

namespace Meldetra.Factory
{
    public class WorkspacePluginFactory
    {
        /// <summary>
        /// Uses the same eighteen exact, case-sensitive names as ViewItemPluginFactory; a null or
        /// unknown name returns null and viewItemPlugin is then left unused. Nothing here ties
        /// viewItemPlugin to analyticsType, so pairing "LPR" with a MeldetraLPRViewItemPlugin is
        /// left to the caller. Each call builds a new workspace plugin.
        /// </summary>
        public WorkSpacePlugin GetWorkSpacePlugin(string analyticsType, ViewItemPlugin viewItemPlugin)
        {

            switch (analyticsType)
            {
                case "CAMERAMASKED":
                    return new Client.CameraMasked.MeldetraCameraMaskedPlugin(viewItemPlugin);

                case "CROWDING":
                    return new Client.Crowding.MeldetraCrowdingPlugin(viewItemPlugin);

                case "DRIVERONMOBILE":
                    return new Client.DriverOnMobile.MeldetraDriverOnMobilePlugin(viewItemPlugin);

                case "FIRESMOKEDETECTION":
                    return new Client.FireAndSmoke.MeldetraFireAndSmokePlugin(viewItemPlugin);

                case "FR":
                    return new Client.FR.MeldetraFRPlugin(viewItemPlugin);

                case "INTRUDERDETECTION":
                    return new Client.Intruder.MeldetraIntruderPlugin(viewItemPlugin);

                case "LINE_CROSSING":
                    return new Client.LineCrossing.MeldetraLineCrossingPlugin(viewItemPlugin);

                case "LOITERINGDETECTION":
                    return new Client.Loittering.MeldetraLoitteringPlugin(viewItemPlugin);

                case "LPR":
                    return new Client.LPR.MeldetraLPRPlugin(viewItemPlugin);

                case "OBJECTS":
                    return new Client.ObjectDetection.MeldetraObjectDetectionPlugin(viewItemPlugin);

                case "OCCUPANCY":
                    return new Client.Occupancy.MeldetraOccupancyPlugin(viewItemPlugin);

                case "PEOPLECOUNT":
                    return new Client.PeopleCount.MeldetraPeopleCountPlugin(viewItemPlugin);

                case "RLVD":
                    return new Client.RedLightViolation.MeldetraRedLightViolationPlugin(viewItemPlugin);

                case "SOCIALDISTANCEMONITORING":
                    return new Client.SocialDistance.MeldetraSocialDistancePlugin(viewItemPlugin);

                case "SVD":
                    return new Client.SpeedViolation.MeldetraSpeedViolationPlugin(viewItemPlugin);

                case "THERMAL":
                    return new Client.Thermal.MeldetraThermalPlugin(viewItemPlugin);

                case "VEHICLECLASSIFICATION":
                    return new Client.VehicleClassification.MeldetraVehicleClassificationPlugin(viewItemPlugin);

                case "VEHICLECOUNT":
                    return new Client.VehicleCount.MeldetraVehicleCountPlugin(viewItemPlugin);
                default:
                    return null;
            }
        }
    }
}
