/*
 * Shared string values kept in one place: date and time format patterns, key names for event,
 * vehicle and image fields, file extensions, export format names, a spreadsheet start cell and
 * quarter-hour minute strings. Since they are all const, their values are copied into each
 * assembly that uses them when that assembly is built.
 */
namespace Meldetra.Utilities
{
    public static class StringConstants
    {
        public const string DateFormat = "yyyy-MM-dd";
        public const string DateTimeFormat = "yyyy-MM-dd HH:mm:ss";
        /// <summary>
        /// In .NET custom formats "/" is the culture's date separator, so output differs by culture
        /// unless the invariant culture is passed.
        /// </summary>
        public const string EventDateTimeFormat = "yyyy/MM/dd HH:mm:ss";
        public const string EventId = "EventId";
        public const string VideoLink = "VideoLink";
        public const string SyncStatus = "SyncStatus";
        public const string AbsoluteImagePath = "AbsoluteImagePath";
        public const string RelativeImagePath = "RelativeImagePath";
        public const string Image = "Image";
        public const string NoImage = "NoImage";
        /// <summary>
        /// The extension includes its leading dot, so it can be appended straight to a file name.
        /// </summary>
        public const string PdfExtension = ".pdf";
        public const string Zones = "Zones";
        public const string LineCrossingZones = "LineCrossingZones";
        public const string LPREventId = "LPREventId";
        public const string CameraName = "CameraName";
        public const string VehicleId = "VehicleId";
        public const string IPAddress = "IPAddress";
        public const string AbsoluteVehicleImagePath = "AbsoluteVehicleImagePath";
        public const string RelativeVehicleImagePath = "RelativeVehicleImagePath";
        public const string AbsoluteLPImagePath = "AbsoluteLPImagePath";
        public const string RelativeLPImagePath = "RelativeLPImagePath";
        public const string VehicleImage = "VehicleImage";
        public const string LPImage = "LPImage";
        /// <summary>
        /// Cell reference to the sheet's top-left cell.
        /// </summary>
        public const string StartingCellToExoprtEvents = "A1";
        public const string ExcelExtension = ".xlsx";
        public const string PDF = "PDF";
        public const string Excel = "Excel";
        /// <summary>
        /// Two-digit minute strings at quarter-hour steps: 00, 15, 30, 45.
        /// </summary>
        public const string InitialTime = "00";
        public const string FifteenMin = "15";
        public const string ThirtyMin = "30";
        public const string FourtyfiveMin = "45";

    }
}
