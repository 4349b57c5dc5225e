/*
 * Writes one page of analytics events from the database to an .xlsx file. The constructor only
 * stores the analytics type code, date range, start index, event count and target folder.
 * ExportSelectedAnalyticsEvents maps the type code to one DBService query, puts the rows into a
 * table on a new worksheet and calls SaveToExcel. SaveToExcel sizes the columns, names the file
 * from the same stored values, saves it and disposes the workbook. Each export builds a fresh
 * workbook, so the object can run it more than once.
 */
using ClosedXML.Excel;
using Meldetra.Models.Events;
using Meldetra.Services;
using System;
using System.IO;

namespace Meldetra.Utilities
{
    public class ExportToExcel
    {
        private XLWorkbook _workbook;
        private IXLWorksheet _worksheet;
        private string _selectedAnalyticsType;
        private DateTime _selectedFromDate;
        private DateTime _selectedToDate;
        private int _firstEventIndexToExport;
        private int _totalEvents;
        private string _selectedFolderPath;


        /// <summary>
        /// Values are stored without checks. firstEventIndexToExport and totalEvents go unchanged
        /// to the DBService query, and totalEvents also goes into the file name.
        /// </summary>
        public ExportToExcel(string selectedAnalyticsType, DateTime selectedFromDate, DateTime selectedToDate, int firstEventIndexToExport, int totalEvents, string selectedFolderPath)
        {
            _selectedAnalyticsType = selectedAnalyticsType;
            _selectedFromDate = selectedFromDate;
            _selectedToDate = selectedToDate;
            _firstEventIndexToExport = firstEventIndexToExport;
            _totalEvents = totalEvents;
            _selectedFolderPath = selectedFolderPath;
        }

        public void ExportSelectedAnalyticsEvents()
        {
            // The database service is created for each export rather than held by the object.
            DBService dBService = new DBService();
            // A fresh workbook on each call; _workbook and _worksheet must be set here before
            // SaveToExcel uses them.
            _workbook = new XLWorkbook();

            _worksheet = _workbook.Worksheets.Add();

            // Type codes are matched exactly and case-sensitively, and each one picks its
            // DBService query with the same four arguments. There is no default, so an unknown
            // code leaves the sheet empty and an empty workbook is still saved.
            switch (_selectedAnalyticsType)
            {
                case "CAMERAMASKED":
                    var cameraMaskedEvents = dBService.GetCameraMaskedEvents(_selectedFromDate, _selectedToDate, _firstEventIndexToExport, _totalEvents);
                    // InsertTable places a table at A1, with a header row taken from the event
                    // properties and one row per returned event.
                    _worksheet.Cell("A1").InsertTable(cameraMaskedEvents);
                    break;
                case "CROWDING":
                    var crowdingEvents = dBService.GetCrowdingEvents(_selectedFromDate, _selectedToDate, _firstEventIndexToExport, _totalEvents);
                    _worksheet.Cell("A1").InsertTable(crowdingEvents);
                    break;
                case "DRIVERONMOBILE":
                    var driverOnMobileEvents = dBService.GetDriverOnMobileEvents(_selectedFromDate, _selectedToDate, _firstEventIndexToExport, _totalEvents);
                    _worksheet.Cell("A1").InsertTable(driverOnMobileEvents);
                    break;
                case "FIRESMOKEDETECTION":
                    var fireAndSmokeEvents = dBService.GetFireAndSmokeEvents(_selectedFromDate, _selectedToDate, _firstEventIndexToExport, _totalEvents);
                    _worksheet.Cell("A1").InsertTable(fireAndSmokeEvents);
                    break;
                case "FR":
                    var frEvents = dBService.GetFREvents(_selectedFromDate, _selectedToDate, _firstEventIndexToExport, _totalEvents);
                    _worksheet.Cell("A1").InsertTable(frEvents);
                    break;
                case "INTRUDERDETECTION":
                    var intruderEvents = dBService.GetIntruderEvents(_selectedFromDate, _selectedToDate, _firstEventIndexToExport, _totalEvents);
                    _worksheet.Cell("A1").InsertTable(intruderEvents);
                    break;
                case "LINE_CROSSING":
                    var lineCrossingEvents = dBService.GetLineCrossingEvents(_selectedFromDate, _selectedToDate, _firstEventIndexToExport, _totalEvents);
                    _worksheet.Cell("A1").InsertTable(lineCrossingEvents);
                    break;
                case "LOITERINGDETECTION":
                    var loitteringEvents = dBService.GetLoitteringEvents(_selectedFromDate, _selectedToDate, _firstEventIndexToExport, _totalEvents);
                    _worksheet.Cell("A1").InsertTable(loitteringEvents);
                    break;
                case "LPR":
                    var lprEvents = dBService.GetLPREvents(_selectedFromDate, _selectedToDate, _firstEventIndexToExport, _totalEvents);
                    _worksheet.Cell("A1").InsertTable(lprEvents);
                    break;
                case "OBJECTS":
                    var objectDetectionEvents = dBService.GetObjectDetectionEvents(_selectedFromDate, _selectedToDate, _firstEventIndexToExport, _totalEvents);
                    _worksheet.Cell("A1").InsertTable(objectDetectionEvents);
                    break;
                case "OCCUPANCY":
                    var occupancyEvents = dBService.GetOccupancyEvents(_selectedFromDate, _selectedToDate, _firstEventIndexToExport, _totalEvents);
                    _worksheet.Cell("A1").InsertTable(occupancyEvents);
                    break;
                case "PEOPLECOUNT":
                    var peopleCountEvents = dBService.GetPeopleCountEvents(_selectedFromDate, _selectedToDate, _firstEventIndexToExport, _totalEvents);
                    _worksheet.Cell("A1").InsertTable(peopleCountEvents);
                    break;
                case "SOCIALDISTANCEMONITORING":
                    var socialDistanceEvents = dBService.GetSocialDistanceEvents(_selectedFromDate, _selectedToDate, _firstEventIndexToExport, _totalEvents);
                    _worksheet.Cell("A1").InsertTable(socialDistanceEvents);
                    break;
                case "SVD":
                    var speedViolationEvents = dBService.GetSpeedViolationEvents(_selectedFromDate, _selectedToDate, _firstEventIndexToExport, _totalEvents);
                    _worksheet.Cell("A1").InsertTable(speedViolationEvents);
                    break;
                case "THERMAL":
                    var thermalEvents = dBService.GetThermalEvents(_selectedFromDate, _selectedToDate, _firstEventIndexToExport, _totalEvents);
                    _worksheet.Cell("A1").InsertTable(thermalEvents);
                    break;
                case "RLVD":
                    var redLightViolationEvents = dBService.GetRedLightViolationEvents(_selectedFromDate, _selectedToDate, _firstEventIndexToExport, _totalEvents);
                    _worksheet.Cell("A1").InsertTable(redLightViolationEvents);
                    break;
                case "VEHICLECLASSIFICATION":
                    var vehicleClassificationEvents = dBService.GetVehicleClassificationEvents(_selectedFromDate, _selectedToDate, _firstEventIndexToExport, _totalEvents);
                    _worksheet.Cell("A1").InsertTable(vehicleClassificationEvents);
                    break;
                case "VEHICLECOUNT":
                    var vehicleCountEvents = dBService.GetVehicleCountEvents(_selectedFromDate, _selectedToDate, _firstEventIndexToExport, _totalEvents);
                    _worksheet.Cell("A1").InsertTable(vehicleCountEvents);
                    break;
            }
            SaveToExcel();
        }

        /// <summary>
        /// Must follow ExportSelectedAnalyticsEvents, which sets _workbook and _worksheet. The
        /// workbook is disposed at the end, so it cannot be saved again.
        /// </summary>
        private void SaveToExcel()
        {
            // Only columns A to E are fitted to their contents, starting from row 1; any further
            // columns keep their default width.
            _worksheet.Columns(1, 5).AdjustToContents(1);
            // Joins the type code, the requested event count (not the number of rows returned) and
            // both dates, each written as a two-digit day, abbreviated month name and two-digit
            // year, as in LPR_Events_50_events_From_<from>_To_<to>.xlsx. The month name follows
            // the current culture, and the same arguments always give the same name.
            string filename = _selectedAnalyticsType + "_Events_" + _totalEvents.ToString() + "_events_From_" + _selectedFromDate.ToString("dd-MMM-yy") +
                       "_To_" + _selectedToDate.ToString("dd-MMM-yy") + ".xlsx";
            _workbook.SaveAs(Path.Combine(_selectedFolderPath, filename));
            _workbook.Dispose();
        }
    }
}
