/*
 * Exports one kind of analytics event from the database into a PDF table saved in a chosen folder.
 * The constructor captures the event type, date range, start index, count and folder.
 * ExportSelectedAnalyticsEvents picks the query for that type and calls AddPdfHeader, which
 * creates the table and loads the event type's public properties. It then passes each event's
 * property values to ExportEventsToPdf, which appends one cell per kept property, and finally
 * calls SaveToPDF. The table and the property list are instance state shared by these steps, so
 * AddPdfHeader has to run before any cell is added.
 */
using Meldetra.Models.Events;
using Meldetra.Services;
using Meldetra.Utilities;
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;
using iText.IO.Image;
using iText.Kernel.Pdf;
using iText.Layout;
using iText.Layout.Element;
using iText.Layout.Properties;
using System.Text;

namespace Meldetra.Utilities
{
    /// <summary>
    /// One instance describes one export request. All settings are fixed in the constructor and
    /// read later by ExportSelectedAnalyticsEvents and SaveToPDF.
    /// </summary>
    public class ExportToPdf
    {
        /// <summary>
        /// Public properties of the event type being exported. AddPdfHeader sets this array and
        /// every row loop walks it, so each event's values are visited in the same property order.
        /// </summary>
        private PropertyInfo[] _properties;
        /// <summary>
        /// The table being built. AddPdfHeader creates it, ExportEventsToPdf fills it cell by cell,
        /// and SaveToPDF writes it to disk.
        /// </summary>
        private iText.Layout.Element.Table _table;
        /// <summary>
        /// Start index and count are passed unchanged to whichever DBService query runs, together
        /// with the date range.
        /// </summary>
        private int _firstEventIndexToExport;
        private int _totalEvents;
        private string _selectedFolderPath;
        /// <summary>
        /// Matched exactly against the switch labels in ExportSelectedAnalyticsEvents, and reused
        /// as the PDF file name.
        /// </summary>
        private string _selectedAnalyticsType;
        private DateTime _selectedFromDate;
        private DateTime _selectedToDate;

        /// <summary>
        /// Only stores the arguments. No query or file work happens until
        /// ExportSelectedAnalyticsEvents is called.
        /// </summary>
        public ExportToPdf(string selectedAnalyticsType, DateTime selectedFromDate, DateTime selectedToDate, int firstEventIndexToExport, int totalEvents, string selectedFolderPath)
        {
            _selectedAnalyticsType = selectedAnalyticsType;
            _selectedFromDate = selectedFromDate;
            _selectedToDate = selectedToDate;
            _firstEventIndexToExport = firstEventIndexToExport;
            _totalEvents = totalEvents;
            _selectedFolderPath = selectedFolderPath;
        }

        /// <summary>
        /// Each case follows the same steps: query the events, build the header, then for every
        /// event and every property read the value by name through reflection, convert it with
        /// ToString and hand it to ExportEventsToPdf, which decides whether a cell is added.
        /// </summary>
        public void ExportSelectedAnalyticsEvents()
        {
            var databaseHandler = new DBService();
            // CreatePercentArray scales these relative widths so they sum to 100 percent. The
            // total here is 105, so each 15 becomes about 14.3% and the 30 about 28.6%, giving a
            // six-column table.
            var headerwidth = new float[6] { 15, 15, 15, 15, 15, 30 };
            // Declared outside the switch and assigned only in the LPR case.
            IList<LPREvent> lprEvents;
            // A type string that matches no label falls to default, where no query runs and no
            // header or rows are added.
            switch (_selectedAnalyticsType)
            {
                case "CAMERAMASKED":
                    var CameraMasked = databaseHandler.GetCameraMaskedEvents(_selectedFromDate, _selectedToDate, _firstEventIndexToExport, _totalEvents);
                    AddPdfHeader(typeof(CameraMaskedEvent), headerwidth);
                    foreach (var cameraMasked in CameraMasked)
                    {
                        foreach (var property in _properties)
                        {
                            // The property is looked up again by name on the event's runtime type.
                            // The ?. operator leaves fieldvalue null when the property value is
                            // null, and ExportEventsToPdf turns that into a blank cell.
                            var fieldvalue = cameraMasked.GetType().GetProperty(property.Name).GetValue(cameraMasked)?.ToString();
                            ExportEventsToPdf(typeof(CameraMaskedEvent), fieldvalue, property);
                        }
                    }
                    break;
                case "CROWDING":
                    var Crowdings = databaseHandler.GetCrowdingEvents(_selectedFromDate, _selectedToDate, _firstEventIndexToExport, _totalEvents);
                    AddPdfHeader(typeof(CrowdingEvent), headerwidth);
                    foreach (var crowding in Crowdings)
                    {
                        foreach (var property in _properties)
                        {
                            var fieldvalue = crowding.GetType().GetProperty(property.Name).GetValue(crowding)?.ToString();
                            ExportEventsToPdf(typeof(CrowdingEvent), fieldvalue, property);
                        }
                    }
                    break;
                case "DRIVERONMOBILE":
                    var DriverOnMobiles = databaseHandler.GetDriverOnMobileEvents(_selectedFromDate, _selectedToDate, _firstEventIndexToExport, _totalEvents);
                    this.AddPdfHeader(typeof(DriverOnMobileEvent), headerwidth);
                    foreach (var driverOnMobile in DriverOnMobiles)
                    {
                        foreach (var property in _properties)
                        {
                            var fieldvalue = driverOnMobile.GetType().GetProperty(property.Name).GetValue(driverOnMobile)?.ToString();
                            this.ExportEventsToPdf(typeof(DriverOnMobileEvent), fieldvalue, property);
                        }
                    }
                    break;
                case "FIRESMOKEDETECTION":
                    var fireAndSmokeEvents = databaseHandler.GetFireAndSmokeEvents(_selectedFromDate, _selectedToDate, _firstEventIndexToExport, _totalEvents);
                    AddPdfHeader(typeof(FireAndSmokeEvent), headerwidth);
                    foreach (var fireAndSmokeEvent in fireAndSmokeEvents)
                    {
                        foreach (var property in _properties)
                        {
                            var fieldvalue = fireAndSmokeEvent.GetType().GetProperty(property.Name).GetValue(fireAndSmokeEvent)?.ToString();
                            ExportEventsToPdf(typeof(FireAndSmokeEvent), fieldvalue, property);
                        }
                    }
                    break;
                case "FR":
                    var FREvents = databaseHandler.GetFREvents(_selectedFromDate, _selectedToDate, _firstEventIndexToExport, _totalEvents);
                    AddPdfHeader(typeof(FREvent), headerwidth);
                    foreach (var frEvent in FREvents)
                    {
                        foreach (var property in _properties)
                        {
                            var fieldvalue = frEvent.GetType().GetProperty(property.Name).GetValue(frEvent)?.ToString();
                            ExportEventsToPdf(typeof(FREvent), fieldvalue, property);
                        }
                    }
                    break;
                case "INTRUDERDETECTION":
                    var intruderEvents = databaseHandler.GetIntruderEvents(_selectedFromDate, _selectedToDate, _firstEventIndexToExport, _totalEvents);
                    AddPdfHeader(typeof(IntruderEvent), headerwidth);
                    foreach (var intruderEvent in intruderEvents)
                    {
                        foreach (var property in _properties)
                        {
                            var fieldvalue = intruderEvent.GetType().GetProperty(property.Name).GetValue(intruderEvent)?.ToString();
                            ExportEventsToPdf(typeof(IntruderEvent), fieldvalue, property);
                        }
                    }
                    break;
                case "LINE_CROSSING":
                    var LineCrossings = databaseHandler.GetLineCrossingEvents(_selectedFromDate, _selectedToDate, _firstEventIndexToExport, _totalEvents);
                    AddPdfHeader(typeof(LineCrossingEvent), headerwidth);
                    foreach (var lineCrossing in LineCrossings)
                    {

                        // The zone collection is flattened to one text block per event, one line
                        // per zone. For example, zones A with 4 and B with 7 become "A : 4," and
                        // "B : 7," on separate lines, and this text is used instead of the
                        // collection's ToString.
                        StringBuilder stringBuilderList = new StringBuilder();
                        foreach (var item in lineCrossing.LineCrossingZones)
                        {
                            stringBuilderList.AppendLine(string.Format("{0} : {1},", item.Name, item.Count));
                        }

                        foreach (var property in _properties)
                        {
                            // Only the zone property receives the prepared text; every other
                            // property takes the generic reflection path.
                            if(property.Name.Equals("LineCrossingZones"))
                            {
                                ExportEventsToPdf(typeof(LineCrossingEvent), stringBuilderList.ToString(), property);
                            }
                            else
                            {
                                var fieldvalue = lineCrossing.GetType().GetProperty(property.Name).GetValue(lineCrossing)?.ToString();
                                ExportEventsToPdf(typeof(LineCrossingEvent), fieldvalue, property);
                            }
                            
                        }
                    }
                    break;
                case "LOITERINGDETECTION":
                    var luiteringEvents = databaseHandler.GetLoitteringEvents(_selectedFromDate, _selectedToDate, _firstEventIndexToExport, _totalEvents);
                    AddPdfHeader(typeof(LoitteringEvent), headerwidth);
                    foreach (var luiteringEvent in luiteringEvents){
                        foreach (var property in _properties){
                            var fieldvalue = luiteringEvent.GetType().GetProperty(property.Name).GetValue(luiteringEvent)?.ToString();
                            ExportEventsToPdf(typeof(LoitteringEvent), fieldvalue, property);
                        }
                    }
                    break;
                case "LPR":
                    lprEvents = databaseHandler.GetLPREvents(_selectedFromDate, _selectedToDate, _firstEventIndexToExport, _totalEvents);
                    // LPR uses its own five widths, 15, 20, 35, 15 and 15, which already sum to
                    // 100, instead of the shared six.
                    AddPdfHeader(typeof(LPREvent), new float[5] { 15, 20, 35, 15, 15 });
                    foreach (var lprEvent in lprEvents)
                    {
                        foreach (var property in _properties)
                        {
                            // No cell is added for these names. AbsoluteLPImagePath and
                            // AbsoluteVehicleImagePath are not in this list, so they reach the
                            // image branch of ExportEventsToPdf and become picture cells.
                            if (property.Name.Equals("AbsoluteImagePath")
                                || property.Name.Equals("LPREventId")
                                || property.Name.Equals("RelativeLPImagePath")
                                || property.Name.Equals("VehicleId")
                                || property.Name.Equals("CameraName")
                                || property.Name.Equals("RelativeVehicleImagePath")
                                || property.Name.Equals("LPImage")
                                || property.Name.Equals("VehicleImage")
                                || property.Name.Equals("IPAddress"))
                            {
                                continue;
                            }
                            var fieldvalue = lprEvent.GetType().GetProperty(property.Name).GetValue(lprEvent)?.ToString();
                            ExportEventsToPdf(typeof(LPREvent), fieldvalue, property);
                        }
                    }
                    break;
                case "OBJECTS":
                    var objectsEvents = databaseHandler.GetObjectDetectionEvents(_selectedFromDate, _selectedToDate, _firstEventIndexToExport, _totalEvents);
                    AddPdfHeader(typeof(ObjectDetectionEvent), headerwidth);
                    foreach (var objectEvent in objectsEvents)
                    {
                        foreach (var property in _properties)
                        {
                            var fieldValue = objectEvent.GetType().GetProperty(property.Name).GetValue(objectEvent)?.ToString();
                            ExportEventsToPdf(typeof(ObjectDetectionEvent), fieldValue, property);
                        }
                    }
                    break;
                case "OCCUPANCY":
                    var occupancyEvents = databaseHandler.GetOccupancyEvents(_selectedFromDate, _selectedToDate, _firstEventIndexToExport, _totalEvents);
                    AddPdfHeader(typeof(OccupancyEvent), headerwidth);
                    foreach (var occupancyEvent in occupancyEvents)
                    {
                        // Builds the same per-event text as the line-crossing case, but reads
                        // ZoneName and Count from each Zone.
                        StringBuilder stringBuilder = new StringBuilder();
                        foreach (Zone zone in occupancyEvent.Zones)
                        {
                            stringBuilder.AppendLine(string.Format("{0} : {1},", zone.ZoneName, zone.Count));
                        }
                        foreach (var property in _properties)
                        {
                            if (property.Name.Equals("Zones"))
                            {
                                ExportEventsToPdf(typeof(OccupancyEvent), stringBuilder.ToString(), property);
                            }
                            else
                            {
                                var fieldValue = occupancyEvent.GetType().GetProperty(property.Name).GetValue(occupancyEvent)?.ToString();
                                ExportEventsToPdf(typeof(OccupancyEvent), fieldValue, property);
                            }

                        }
                    }
                    break;
                case "PEOPLECOUNT":
                    var peopleEvents = databaseHandler.GetPeopleCountEvents(_selectedFromDate, _selectedToDate, _firstEventIndexToExport, _totalEvents);
                    AddPdfHeader(typeof(PeopleCountEvent), headerwidth);
                    foreach (var peopleEvent in peopleEvents)
                    {
                        foreach (var property in _properties)
                        {
                            var fieldvalue = peopleEvent.GetType().GetProperty(property.Name).GetValue(peopleEvent)?.ToString();
                            ExportEventsToPdf(typeof(PeopleCountEvent), fieldvalue, property);
                        }
                    }
                    break;
                case "SOCIALDISTANCEMONITORING":
                    var socialDistanceEvents = databaseHandler.GetSocialDistanceEvents(_selectedFromDate, _selectedToDate, _firstEventIndexToExport, _totalEvents);
                    AddPdfHeader(typeof(SocialDistanceEvent), headerwidth);
                    foreach (var distanceEvent in socialDistanceEvents)
                    {
                        foreach (var property in _properties)
                        {
                            var fieldvalue = distanceEvent.GetType().GetProperty(property.Name).GetValue(distanceEvent)?.ToString();
                            ExportEventsToPdf(typeof(SocialDistanceEvent), fieldvalue, property);
                        }
                    }
                    break;
                case "SVD":
                    var svdEvents = databaseHandler.GetSpeedViolationEvents(_selectedFromDate, _selectedToDate, _firstEventIndexToExport, _totalEvents);
                    AddPdfHeader(typeof(SpeedViolationEvent), headerwidth);
                    foreach (var svdEvent in svdEvents)
                    {
                        foreach (var property in _properties)
                        {
                            var fieldvalue = svdEvent.GetType().GetProperty(property.Name).GetValue(svdEvent)?.ToString();
                            ExportEventsToPdf(typeof(SpeedViolationEvent), fieldvalue, property);
                        }
                    }
                    break;
                case "THERMAL":
                    var thermalEvents = databaseHandler.GetThermalEvents(_selectedFromDate, _selectedToDate, _firstEventIndexToExport, _totalEvents);
                    AddPdfHeader(typeof(ThermalEvent), headerwidth);
                    foreach (var thermalEvent in thermalEvents)
                    {
                        foreach (var property in _properties)
                        {
                            var fieldvalue = thermalEvent.GetType().GetProperty(property.Name).GetValue(thermalEvent)?.ToString();
                            ExportEventsToPdf(typeof(ThermalEvent), fieldvalue, property);
                        }
                    }
                    break;
                case "RLVD":
                    var rlvdEvents = databaseHandler.GetRedLightViolationEvents(_selectedFromDate, _selectedToDate, _firstEventIndexToExport, _totalEvents);
                    AddPdfHeader(typeof(RedLightViolationEvent), headerwidth);
                    foreach (var rlvdEvent in rlvdEvents)
                    {
                        foreach (var property in _properties)
                        {
                            var fieldvalue = rlvdEvent.GetType().GetProperty(property.Name).GetValue(rlvdEvent)?.ToString();
                            ExportEventsToPdf(typeof(RedLightViolationEvent), fieldvalue, property);
                        }
                    }
                    break;
                case "VEHICLECLASSIFICATION":
                    var vehicleClassificationEvents = databaseHandler.GetVehicleClassificationEvents(_selectedFromDate, _selectedToDate, _firstEventIndexToExport, _totalEvents);
                    AddPdfHeader(typeof(VehicleClassificationEvent), headerwidth);
                    foreach (var vehicleClassificationEvent in vehicleClassificationEvents)
                    {
                        foreach (var property in _properties)
                        {
                            var fieldvalue = vehicleClassificationEvent.GetType().GetProperty(property.Name).GetValue(vehicleClassificationEvent)?.ToString();
                            ExportEventsToPdf(typeof(VehicleClassificationEvent), fieldvalue, property);
                        }
                    }
                    break;
                case "VEHICLECOUNT":
                    var vehicleCountEvents = databaseHandler.GetVehicleCountEvents(_selectedFromDate, _selectedToDate, _firstEventIndexToExport, _totalEvents);
                    AddPdfHeader(typeof(VehicleCountEvent), headerwidth);
                    foreach (var vehicleCountEvent in vehicleCountEvents)
                    {
                        foreach (var property in _properties)
                        {
                            var fieldvalue = vehicleCountEvent.GetType().GetProperty(property.Name).GetValue(vehicleCountEvent)?.ToString();
                            ExportEventsToPdf(typeof(VehicleCountEvent), fieldvalue, property);
                        }
                    }
                    break;
                default:
                    break;
            }
            // Runs after every case, including default.
            SaveToPDF();
        }

        #region ExportToPdf

        /// <summary>
        /// Starts a fresh table sized by pdfHeaderWidth and stretched to the full page width; the
        /// true argument builds it in iText's large-table mode. It then stores the event type's
        /// public properties for the row loops. Header cells are added in property order, gray and
        /// centered, labeled with the raw property name. Names in the common skip list or in the
        /// type's own list get no header cell.
        /// </summary>
        private void AddPdfHeader(Type eventtype, float[] pdfHeaderWidth)
        {
            _table = new iText.Layout.Element.Table(UnitValue.CreatePercentArray(pdfHeaderWidth), true).SetWidth(UnitValue.CreatePercentValue(100));
            // Replaces any list from an earlier call. The row loops in
            // ExportSelectedAnalyticsEvents read this same array.
            _properties = eventtype.GetProperties();
            foreach (var property in _properties)
            {
                if (property.Name.Equals("VideoLink")
                    || property.Name.Equals("AbsoluteImagePath")
                    || property.Name.Equals("EventId")
                    || property.Name.Equals("RelativeImagePath")
                    || property.Name.Equals("SyncStatus"))
                {
                    continue;
                }

                // The per-type blocks add more skipped names on top of the common list above.
                if (eventtype == typeof(CrowdingEvent))
                {
                    if (property.Name.Equals("CameraName") || property.Name.Equals("Image"))
                    {
                        continue;
                    }
                }

                if (eventtype == typeof(LineCrossingEvent))
                {
                    if (property.Name.Equals("CameraName") || property.Name.Equals("Image"))
                    {
                        continue;
                    }
                }

                if (eventtype == typeof(LPREvent))
                {
                    if (property.Name.Equals("Image")
                        || property.Name.Equals("LPREventId")
                        || property.Name.Equals("RelativeLPImagePath")
                        || property.Name.Equals("CameraName")
                        || property.Name.Equals("RelativeVehicleImagePath")
                        || property.Name.Equals("AbsoluteLPImagePath")
                        || property.Name.Equals("AbsoluteVehicleImagePath")
                        || property.Name.Equals("IPAddress")
                        || property.Name.Equals("VehicleId"))
                    {
                        continue;
                    }
                }

                if (eventtype == typeof(OccupancyEvent))
                {
                    if (property.Name.Equals("Image"))
                    {
                        continue;
                    }
                }

                _table.AddHeaderCell(new Cell().SetTextAlignment(TextAlignment.CENTER).SetBackgroundColor(iText.Kernel.Colors.ColorConstants.GRAY).Add(new Paragraph(property.Name)));
            }
        }

        /// <summary>
        /// Appends at most one cell for one property of one event. iText fills cells left to right
        /// and wraps to a new row after the last column, so the number of cells added per event
        /// decides how values line up under the header. Skipped names return without adding
        /// anything.
        /// </summary>
        private void ExportEventsToPdf(System.Type eventType, string fieldvalue, PropertyInfo Property)
        {
            // Common skip list for every event type. Image is skipped here for all types, not only
            // the ones with their own list.
            if (Property.Name.Equals("VideoLink")
                || Property.Name.Equals("Image")
                || Property.Name.Equals("EventId")
                || Property.Name.Equals("RelativeImagePath")
                || Property.Name.Equals("SyncStatus"))
                return;

            if (eventType == typeof(CrowdingEvent))
            {
                if (Property.Name.Equals("AbsoluteImagePath") || Property.Name.Equals("CameraName"))
                {
                    return;
                }
            }

            if (eventType == typeof(LineCrossingEvent))
            {
                if (Property.Name.Equals("AbsoluteImagePath") || Property.Name.Equals("CameraName"))
                {
                    return;
                }
            }

            if (eventType == typeof(OccupancyEvent))
            {
                if (Property.Name.Equals("AbsoluteImagePath"))
                {
                    return;
                }
            }

            // Image-path properties become picture cells. Utils reads the file as a base64 string,
            // which is decoded back to bytes for ImageDataFactory and drawn 50 points high and
            // centered. When the helper returns "NoImage", a text cell with that word is added
            // instead.
            if (Property.Name.Equals("AbsoluteImagePath") || Property.Name.Equals("AbsoluteVehicleImagePath") || Property.Name.Equals("AbsoluteLPImagePath"))
            {
                var base64string = Utils.GetBase64ImageStringFromFile(fieldvalue);
                if (base64string=="NoImage")
                {
                    _table.AddCell(new Cell().SetFontColor(iText.Kernel.Colors.ColorConstants.BLACK).SetTextAlignment(TextAlignment.CENTER).Add(new Paragraph("NoImage")));
                }
                else
                {
                    _table.AddCell(new Cell().Add(new iText.Layout.Element.Image(ImageDataFactory.Create(Convert.FromBase64String(base64string))).SetHeight(50).SetHorizontalAlignment(iText.Layout.Properties.HorizontalAlignment.CENTER).SetAutoScale(false)));
                }
            }
            else
            {
                // A null value still adds a cell, holding a single space, so the values that
                // follow keep their column positions.
                if (fieldvalue == null)
                {
                    _table.AddCell(new Cell().SetFontColor(iText.Kernel.Colors.ColorConstants.BLACK).SetTextAlignment(TextAlignment.LEFT).Add(new Paragraph(" ")));
                    return;
                }
                _table.AddCell(new Cell().SetFontColor(iText.Kernel.Colors.ColorConstants.BLACK).SetTextAlignment(TextAlignment.LEFT).Add(new Paragraph(fieldvalue)));
            }
        }

        /// <summary>
        /// Writes the table to the selected folder under the type name plus ".pdf", for example
        /// LPR.pdf. The nested usings dispose the Document first, which closes the PdfDocument and
        /// writer and completes the file.
        /// </summary>
        private void SaveToPDF()
        {
            try
            {
                var filename = _selectedAnalyticsType + ".pdf";
                using (var writer = new PdfWriter(System.IO.Path.Combine(_selectedFolderPath, filename)))
                {
                    using (var pdf = new PdfDocument(writer))
                    {
                        using (var document = new Document(pdf))
                        {
                            document.Add(_table);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Any exception while creating or writing the file is shown in a Windows Forms
                // message box rather than passed to the caller. Database errors from the earlier
                // queries are not inside this try.
                MessageBox.Show(e.Message, "Export Unsuccessful");
            }
        }
        #endregion

    }

}
