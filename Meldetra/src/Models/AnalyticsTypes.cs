/*
 * String keys for each analytics type, which views compare against a camera's enabled analytics,
 * plus the list of types offered for selection. Most keys equal their constant's name, but several
 * differ: FACERECOGNITION is "FR", LINECROSSING is "LINE_CROSSING" and OBJECTDETECTION is
 * "OBJECTS". Compare against the constants, not their names.
 */
using System.Collections.Generic;

namespace Meldetra.Models
{
    public static class AnalyticsTypes
    {
        public const string COMPANY = "Meldetra";

        public const string CAMERAMASKED = "CAMERAMASKED";

        public const string CROWDING = "CROWDING";

        public const string DRIVERONMOBILE = "DRIVERONMOBILE";

        public const string FACERECOGNITION = "FR";

        public const string FIRESMOKEDETECTION = "FIRESMOKEDETECTION";

        public const string INTRUDERDETECTION = "INTRUDERDETECTION";

        public const string LINECROSSING = "LINE_CROSSING";

        public const string LOITERINGDETECTION = "LOITERINGDETECTION";

        public const string LPR = "LPR";

        /// <summary>
        /// The object detection key is the short form "OBJECTS", not OBJECTS_DETECTION.
        /// </summary>
        public const string OBJECTDETECTION = "OBJECTS";

        public const string OBJECTS_DETECTION = "OBJECTS_DETECTION";

        public const string OCCUPANCY = "OCCUPANCY";

        public const string PEOPLECOUNT = "PEOPLECOUNT";

        public const string RLVD = "RLVD";

        public const string SOCIALDISTANCEMONITORING = "SOCIALDISTANCEMONITORING";

        public const string SVD = "SVD";

        public const string THERMAL = "THERMAL";

        public const string VEHICLECLASSIFICATION = "VEHICLECLASSIFICATION";

        public const string VEHICLECOUNT = "VEHICLECOUNT";

        public const string EVENT = "Event";

        /// <summary>
        /// Returns a new list on each call, so callers may change it freely;
        /// OBJECTS_DETECTION and EVENT are not included.
        /// </summary>
        public static List<string> GetAllAnalyticsType()
        {
            // Holds eighteen entries, and COMPANY is also left out. A type declared above appears
            // in this list only if it is also added here.
            return new List<string>
            {
                CAMERAMASKED,
                CROWDING,
                DRIVERONMOBILE,
                FIRESMOKEDETECTION,
                FACERECOGNITION,
                INTRUDERDETECTION, 
                LINECROSSING,
                LOITERINGDETECTION,
                LPR,
                OBJECTDETECTION,
                OCCUPANCY,
                PEOPLECOUNT,
                RLVD,
                SOCIALDISTANCEMONITORING,
                SVD,
                THERMAL,
                VEHICLECLASSIFICATION,
                VEHICLECOUNT
            };
        }
    }
}
