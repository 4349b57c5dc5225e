/*
 * Lists stored analytics events of one selected type between a chosen start and end, 25 rows per
 * page, and exports the whole filtered range to Excel or PDF. The start and end are each built
 * from a date plus an hour string and a minute string, and the setters keep SelectedFromDateTime
 * and SelectedToDateTime in step with them. Applying the filter asks the database for a count in
 * ValidateUserSelectedValues. UpdateHelpingVariables turns that count into page bounds, and
 * LoadFilteredEventsPerPage then fetches the rows between UiFirstEventIndex and UiLastEventIndex
 * into ReportEvents. The paging commands shift those bounds by 25 and reload; export reruns the
 * validation, asks for a folder and hands the range to an exporter on a background task.
 */
using Meldetra.Commands;
using Meldetra.DAL;
using Meldetra.Logger;
using Meldetra.Models.Events;
using Meldetra.Utilities;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Input;

namespace Meldetra.Client.ViewModels
{
    /// <summary>
    /// Takes no analytics subscriptions; all of its data comes from _dBService queries and the
    /// exporter classes.
    /// </summary>
    public class MeldetraReportsViewModel : MeldetraBaseViewModel
    {
        #region Helping Constants
        /// <summary>
        /// Page size: both page bounds move by this much, and the page count is the event total
        /// divided by it, rounded up.
        /// </summary>
        private const int _eventsCountPerPage = 25;
        /// <summary>
        /// Export starts at event 1 and runs to TotalEvents, so it covers the whole filtered range
        /// rather than only the page on screen.
        /// </summary>
        private const int _firstEventIndexToExport = 1;
        #endregion

        private List<string> _hoursList;
        /// <summary>
        /// Filled once by InitialiseTimeVariables with "00" to "23"; the setter raises no change
        /// notice, so the list is complete before the constructor returns.
        /// </summary>
        public List<string> HoursList
        {
            get { return this._hoursList; }
            set { this._hoursList = value; }
        }

        private List<string> _minutesList;
        /// <summary>
        /// Holds four entries from StringConstants added by InitialiseTimeVariables; the minute
        /// setters paste the chosen one straight after a colon.
        /// </summary>
        public List<string> MinutesList
        {
            get { return this._minutesList; }
            set { this._minutesList = value; }
        }

        private DateTime _selectedFromDateTime;
        /// <summary>
        /// The start bound passed to the count query, the page queries and the exporters; the date,
        /// hour and minute setters below keep it updated.
        /// </summary>
        public DateTime SelectedFromDateTime
        {
            get { return _selectedFromDateTime; }
            set
            {
                _selectedFromDateTime = value;
                RaisePropertyChanged(nameof(SelectedFromDateTime));
            }
        }

        private DateTime _selectedFromDate;
        /// <summary>
        /// Order matters: SelectedFromDateTime is set to the date first, so the two "00" resets
        /// that follow find it equal to the date and rebuild nothing; the start becomes the given
        /// value itself, which is midnight for DateTime.Today.
        /// </summary>
        public DateTime SelectedFromDate
        {
            get { return _selectedFromDate; }
            set
            {
                _selectedFromDate = value;
                RaisePropertyChanged(nameof(SelectedFromDate));

                SelectedFromDateTime = SelectedFromDate;
                SelectedFromHours = "00";
                SelectedFromMinutes = "00";
            }
        }

        private string _selectedFromHours;
        public string SelectedFromHours
        {
            get { return _selectedFromHours; }
            set
            {
                _selectedFromHours = value;
                RaisePropertyChanged(nameof(SelectedFromHours));

                // "00" is skipped only while the range start is still the date itself, as the date
                // setter left it; "00" picked back after another hour rebuilds it.
                if (SelectedFromHours != "00" || SelectedFromDateTime != SelectedFromDate)
                {
                    // Builds "yyyy-MM-dd HH:mm" text from the date part and the current strings
                    // (hour "05" with minute "30" gives "<date> 05:30") and parses it back with
                    // Convert.ToDateTime, which uses the current culture.
                    StringBuilder temp = new StringBuilder(SelectedFromDate.ToString("yyyy-MM-dd"))
                        .Append(" " + SelectedFromHours)
                        .Append(":")
                        .Append(SelectedFromMinutes)
                        ;
                    SelectedFromDateTime = Convert.ToDateTime(temp.ToString());
                }
            }
        }


        private string _selectedFromMinutes;
        public string SelectedFromMinutes
        {
            get { return _selectedFromMinutes; }
            set
            {
                _selectedFromMinutes = value;
                RaisePropertyChanged(nameof(SelectedFromMinutes));

                // The same rule as in the hours setter, so choosing ":00" after ":15" sets
                // ":00" in SelectedFromDateTime.
                if (SelectedFromMinutes != "00" || SelectedFromDateTime != SelectedFromDate)
                {
                    // Uses the hour string as it stands, so choosing a minute keeps the hour
                    // picked earlier.
                    StringBuilder temp = new StringBuilder(SelectedFromDate.ToString("yyyy-MM-dd"))
                        .Append(" " + SelectedFromHours)
                        .Append(":")
                        .Append(SelectedFromMinutes)
                        ;
                    SelectedFromDateTime = Convert.ToDateTime(temp.ToString());

                }
            }
        }

        private DateTime _selectedToDateTime;
        /// <summary>
        /// The end bound for the count, page and export queries, kept in step by the end date, hour
        /// and minute setters.
        /// </summary>
        public DateTime SelectedToDateTime
        {
            get { return _selectedToDateTime; }
            set
            {
                _selectedToDateTime = value;
                RaisePropertyChanged(nameof(SelectedToDateTime));
            }
        }

        private DateTime _selectedToDate;

        /// <summary>
        /// Same order as SelectedFromDate: the end is copied before the "00" resets, so those
        /// resets leave it untouched; the constructor passes DateTime.Now here, so the end starts
        /// at the current moment, seconds included, not at midnight.
        /// </summary>
        public DateTime SelectedToDate
        {
            get { return _selectedToDate; }
            set
            {
                _selectedToDate = value;
                RaisePropertyChanged(nameof(SelectedToDate));

                SelectedToDateTime = SelectedToDate;

                SelectedToHours = "00";
                SelectedToMinutes = "00";
            }
        }

        private string _selectedToHours;
        public string SelectedToHours
        {
            get { return _selectedToHours; }
            set
            {
                _selectedToHours = value;
                RaisePropertyChanged(nameof(SelectedToHours));

                // Same rule as the start: a "00" hour does not rewrite SelectedToDateTime while it
                // is still the end date itself, which keeps the constructor's end at the current time.
                if (SelectedToHours != "00" || SelectedToDateTime != SelectedToDate)
                {
                    // Only the date part of SelectedToDate is kept, so once an hour is picked the
                    // end drops the time the date carried; picking "17" with the minutes at "00"
                    // makes the end 17:00 on that day.
                    StringBuilder temp = new StringBuilder(SelectedToDate.ToString("yyyy-MM-dd"))
                        .Append(" " + SelectedToHours)
                        .Append(":")
                        .Append(SelectedToMinutes)
                        ;
                    SelectedToDateTime = Convert.ToDateTime(temp.ToString());
                }
            }
        }

        private string _selectedToMinutes;
        public string SelectedToMinutes
        {
            get { return _selectedToMinutes; }
            set
            {
                _selectedToMinutes = value;
                RaisePropertyChanged(nameof(SelectedToMinutes));

                // A "00" minute does not rewrite SelectedToDateTime while it is still the end date
                // itself; after another minute it does.
                if (SelectedToMinutes != "00" || SelectedToDateTime != SelectedToDate)
                {
                    StringBuilder temp = new StringBuilder(SelectedToDate.ToString("yyyy-MM-dd"))
                        .Append(" " + SelectedToHours)
                        .Append(":")
                        .Append(SelectedToMinutes)
                        ;
                    SelectedToDateTime = Convert.ToDateTime(temp.ToString());
                }
            }
        }

        private List<string> _analytics;
        /// <summary>
        /// Analytic type names from the configuration, set in the constructor; the selected one
        /// must match a case label in LoadFilteredEventsPerPage exactly for any rows to load.
        /// </summary>
        public List<string> Analytics
        {
            get
            {
                return this._analytics;
            }
            set
            {
                this._analytics = value;
            }
        }

        private string _selectedAnalyticType;
        /// <summary>
        /// Null until the user picks a type, and ValidateUserSelectedValues refuses to query or
        /// export while it is null; no change notice is raised, because the value is only read when
        /// a command runs.
        /// </summary>
        public string SelectedAnalyticType
        {
            get
            {
                return this._selectedAnalyticType;
            }
            set
            {
                this._selectedAnalyticType = value;
            }
        }

        #region UIPaginationVariables
        private int _currentPageIndex;
        /// <summary>
        /// 1-based page number; the next and previous commands are enabled by comparing it with
        /// TotalNumberOfPages and with 1. As with the other paging properties, setting the same
        /// value raises no notice.
        /// </summary>
        public int CurrentPageIndex
        {
            get { return _currentPageIndex; }
            set
            {
                if (value == _currentPageIndex)
                {
                    return;
                }

                _currentPageIndex = value;
                RaisePropertyChanged(nameof(CurrentPageIndex));
            }
        }

        private int _totalEvents;
        /// <summary>
        /// Count from the last GetSelectedAnalyticEventsCount call in ValidateUserSelectedValues,
        /// or 0 after a failed filter; the page count, the page bounds and the export range all
        /// derive from it.
        /// </summary>
        public int TotalEvents
        {
            get { return _totalEvents; }
            set
            {
                if (value == _totalEvents)
                {
                    return;
                }

                _totalEvents = value;
                RaisePropertyChanged(nameof(TotalEvents));
            }
        }

        private int _totalNumberOfPages;

        /// <summary>
        /// At least 1 after UpdateHelpingVariables, even with no events, so with an empty result
        /// CurrentPageIndex 1 equals it and both paging commands stay disabled.
        /// </summary>
        public int TotalNumberOfPages
        {
            get { return _totalNumberOfPages; }
            set
            {
                if (value == _totalNumberOfPages)
                {
                    return;
                }

                _totalNumberOfPages = value;
                RaisePropertyChanged(nameof(TotalNumberOfPages));
            }
        }

        private int _uiFirstEventIndex;
        /// <summary>
        /// 1-based position of the first row on the current page, or 0 when there are no events; it
        /// is passed with UiLastEventIndex to every per-type query.
        /// </summary>
        public int UiFirstEventIndex
        {
            get { return _uiFirstEventIndex; }
            set
            {
                if (value == _uiFirstEventIndex)
                {
                    return;
                }

                _uiFirstEventIndex = value;
                RaisePropertyChanged(nameof(UiFirstEventIndex));
            }
        }

        private int _uiLastEventIndex;
        /// <summary>
        /// Inclusive last position on the current page, clamped to TotalEvents on the final page;
        /// ExecutePreviousPageCommand relies on that clamp to tell that it is leaving the last
        /// page.
        /// </summary>
        public int UiLastEventIndex
        {
            get { return _uiLastEventIndex; }
            set
            {
                if (value == _uiLastEventIndex)
                {
                    return;
                }

                _uiLastEventIndex = value;
                RaisePropertyChanged(nameof(UiLastEventIndex));
            }
        }

        #endregion

        #region Report Events 

        private ObservableCollection<BaseEvent> _reportEvents;
        /// <summary>
        /// Holds the rows of the current page only; each load appends, so every caller clears it
        /// first.
        /// </summary>
        public ObservableCollection<BaseEvent> ReportEvents
        {
            get { return _reportEvents; }
            set
            {
                if (value == _reportEvents)
                {
                    return;
                }

                _reportEvents = value;
                RaisePropertyChanged(nameof(ReportEvents));
            }
        }

        #endregion

        #region Export to

        private string _selectedExportFormat;
        /// <summary>
        /// Chosen from FormatsToExport; "Excel" selects the Excel exporter and any other non-null
        /// value selects the PDF one.
        /// </summary>
        public string SelectedExportFormat 
        { 
            get { return _selectedExportFormat; }
            set
            {
                _selectedExportFormat = value;
            }
        }

        private List<string> _formatsToExport;
        /// <summary>
        /// The strings offered for export; "Excel" must match the comparison in the export command
        /// exactly.
        /// </summary>
        public List<string> FormatsToExport
        {
            get { return _formatsToExport; }
            set
            {
                _formatsToExport = value;
            }
        }

        #endregion

        #region ICommands
        public ICommand ApplyFilterCommand { get; }
        public ICommand NextPageCommand { get; }
        public ICommand PreviousPageCommand { get; }
        public ICommand ExportToSelectedFormatCommand {get;}

        #endregion


        #region Helping Private Variables

        /// <summary>
        /// Folder picked for the last export; null means the dialog was cancelled, which ends the
        /// export.
        /// </summary>
        private string _selectedFolderPath;
        /// <summary>
        /// True while an exporter runs on the background task; the export command's can-execute
        /// check returns its negation, and the finally block clears it even when the export fails.
        /// </summary>
        private bool _currentlyExporting;
        #endregion

        /// <summary>
        /// File logger; the paging and export handlers use it to record the exceptions they catch.
        /// </summary>
        private ILogger Logger { get; }

        /// <summary>
        /// Sets the start to today at midnight and the end to the current moment, both through the
        /// setters above, then loads the analytic types, builds the commands and fills the time
        /// lists.
        /// </summary>
        public MeldetraReportsViewModel()
        {
            this._currentlyExporting = false;
            // At this point each date and its DateTime are both still default and equal, so these
            // "00" values only seed the strings that later rebuilds need.
            this.SelectedFromHours = "00";
            this.SelectedFromMinutes = "00";
            this.SelectedFromDate = System.DateTime.Today;

            this.SelectedToHours = "00";
            this.SelectedToMinutes = "00";
            // Now rather than Today: because of the equality check in the setters, the end stays
            // at this exact moment until an hour or minute is picked.
            this.SelectedToDate = DateTime.Now;

            this.Analytics = this.MeldetraDefinition.Config.AnalyticsType;

            ApplyFilterCommand = new RelayCommand(ExcuteApplyFiltersCommand, p => true);
            // Enabled only below the last page; with 60 events there are 3 pages, so Next works
            // from pages 1 and 2.
            NextPageCommand = new RelayCommand(ExecuteNextPageCommand, p => CurrentPageIndex < TotalNumberOfPages);
            // Enabled from page 2 on, so this command never takes the index below 1.
            PreviousPageCommand = new RelayCommand(ExecutePreviousPageCommand, p => CurrentPageIndex > 1);
            // Blocks a second export while _currentlyExporting is set.
            ExportToSelectedFormatCommand = new RelayCommand(ExecuteExportToSelectedFormatCommand, p => !_currentlyExporting);

            this.Logger = LogManager.GetLogger(LoggerType.File);
            ReportEvents = new ObservableCollection<BaseEvent>();
            FormatsToExport = new List<string>
            {
                "Excel",
                "PDF"
            };
            HoursList = new List<string>();
            MinutesList = new List<string>();
            InitialiseTimeVariables();
        }


        #region Initialise

        /// <summary>
        /// Pads hours below 10 with a leading zero, giving "00" to "23", to match the "00" strings
        /// the setters compare against and the two-digit hour in the text they parse.
        /// </summary>
        private void InitialiseTimeVariables()
        {
            for (int i = 0; i < 24; i++)
            {
                if (i < 10)
                {
                    HoursList.Add($"0{i}");
                }
                else
                {
                    HoursList.Add(i.ToString());
                }
            }
            MinutesList.Add(StringConstants.InitialTime);
            MinutesList.Add(StringConstants.FifteenMin);
            MinutesList.Add(StringConstants.ThirtyMin);
            MinutesList.Add(StringConstants.FourtyfiveMin);
        }
        #endregion

        #region ICommand Execute Methods
        /// <summary>
        /// Clears the page first; if validation succeeds, the fresh count sets up page 1 and its
        /// rows are then fetched.
        /// </summary>
        private void ExcuteApplyFiltersCommand(object obj)
        {
            //To clear current existing events
            this.ReportEvents.Clear(); 

            // Validation stores the fresh count in TotalEvents only once it gets that far; a
            // failure on the date or the type leaves the old count in place, hence the reset to 0
            // below.
            if(!ValidateUserSelectedValues())
            {
                // The old pages no longer apply: one empty page is left, with paging disabled.
                TotalEvents = 0;
                UpdateHelpingVariables();
                return;
            }

            UpdateHelpingVariables();
            LoadFilteredEventsPerPage();
        }

        /// <summary>
        /// With 60 events, page 1 covers 1–25, page 2 covers 26–50, and page 3 covers 51–75 clamped
        /// to 60. The bounds move before the reload so the query sees the new page, and any
        /// exception is logged but not shown.
        /// </summary>
        private void ExecuteNextPageCommand(object obj)
        {
            try
            {
                CurrentPageIndex++;
                UiFirstEventIndex += _eventsCountPerPage;
                UiLastEventIndex += _eventsCountPerPage;
                if (UiLastEventIndex > TotalEvents)
                {
                    UiLastEventIndex = TotalEvents;
                }

                ReportEvents.Clear();
                LoadFilteredEventsPerPage();
            }
            catch (Exception ex)
            {
                this.Logger.Log("Unable to process next page events" + ex.Message, LogType.Error);
            }
        }

        /// <summary>
        /// Leaving the last page, the lower bound decides: with 60 events, 51–60 becomes last = 51
        /// − 1 = 50 and first = 26; on other pages both bounds drop by 25. When the total is a
        /// multiple of 25, both branches give the same result.
        /// </summary>
        private void ExecutePreviousPageCommand(object obj)
        {
            try
            {
                CurrentPageIndex--;
                if (UiLastEventIndex == TotalEvents)
                {
                    UiLastEventIndex = UiFirstEventIndex - 1;
                }
                else
                {
                    UiLastEventIndex = UiLastEventIndex - _eventsCountPerPage;
                }
                UiFirstEventIndex -= _eventsCountPerPage;

                ReportEvents.Clear();
                LoadFilteredEventsPerPage();
            }
            catch (Exception ex)
            {
                this.Logger.Log("Unable to process previous page events" + ex.Message, LogType.Error);
            }
        }

        /// <summary>
        /// Fetches the current page for the selected type between SelectedFromDateTime and
        /// SelectedToDateTime, passing both UI bounds, and appends each row to ReportEvents. Labels
        /// are matched case-sensitively; a type with no label loads nothing and raises no error.
        /// </summary>
        private void LoadFilteredEventsPerPage()
        {
            switch (this.SelectedAnalyticType)
            {
                case "CAMERAMASKED":
                    foreach (var cameraMaskedEvent in _dBService.GetCameraMaskedEvents(SelectedFromDateTime, SelectedToDateTime, UiFirstEventIndex, UiLastEventIndex))
                    {
                        ReportEvents.Add(cameraMaskedEvent);
                    }
                    break;
                case "CROWDING":
                    foreach (var crowdingEvent in _dBService.GetCrowdingEvents(SelectedFromDateTime, SelectedToDateTime, UiFirstEventIndex, UiLastEventIndex))
                    {
                        ReportEvents.Add(crowdingEvent);
                    }
                    break;
                case "DRIVERONMOBILE":
                    foreach (var driverOnMobileEvent in _dBService.GetDriverOnMobileEvents(SelectedFromDateTime, SelectedToDateTime, UiFirstEventIndex, UiLastEventIndex))
                    {
                        ReportEvents.Add(driverOnMobileEvent);
                    }
                    break;
                case "FIRESMOKEDETECTION":
                    foreach (var fireAndSmokeEvent in _dBService.GetFireAndSmokeEvents(SelectedFromDateTime, SelectedToDateTime, UiFirstEventIndex, UiLastEventIndex))
                    {
                        ReportEvents.Add(fireAndSmokeEvent);
                    }
                    break;
                case "FR":
                    foreach (var frEvent in _dBService.GetFREvents(SelectedFromDateTime, SelectedToDateTime, UiFirstEventIndex, UiLastEventIndex))
                    {
                        ReportEvents.Add(frEvent);
                    }
                    break;
                case "INTRUDERDETECTION":
                    foreach (var intruderEvent in _dBService.GetIntruderEvents(SelectedFromDateTime, SelectedToDateTime, UiFirstEventIndex, UiLastEventIndex))
                    {
                        ReportEvents.Add(intruderEvent);
                    }
                    break;
                case "LINE_CROSSING":
                    foreach (var lineCrossingEvent in _dBService.GetLineCrossingEvents(SelectedFromDateTime, SelectedToDateTime, UiFirstEventIndex, UiLastEventIndex))
                    {
                        ReportEvents.Add(lineCrossingEvent);
                    }
                    break;
                case "LOITERINGDETECTION":
                    foreach (var loiteringEvent in _dBService.GetLoitteringEvents(SelectedFromDateTime, SelectedToDateTime, UiFirstEventIndex, UiLastEventIndex))
                    {
                        ReportEvents.Add(loiteringEvent);
                    }
                    break;
                case "LPR":
                    foreach (var lprEvent in _dBService.GetLPREvents(SelectedFromDateTime, SelectedToDateTime, UiFirstEventIndex, UiLastEventIndex))
                    {
                        // Before the plate event joins the list, the common fields EventId and
                        // AbsoluteImagePath are filled with its own id and plate image path.
                        lprEvent.EventId = lprEvent.LPREventId;
                        lprEvent.AbsoluteImagePath = lprEvent.AbsoluteLPImagePath;
                        ReportEvents.Add(lprEvent);
                    }
                    break;
                case "OBJECTS":
                    foreach (var objectDetectionEvent in _dBService.GetObjectDetectionEvents(SelectedFromDateTime, SelectedToDateTime, UiFirstEventIndex, UiLastEventIndex))
                    {
                        ReportEvents.Add(objectDetectionEvent);
                    }
                    break;
                case "OCCUPANCY":
                    foreach (var occupancyEvent in _dBService.GetOccupancyEvents(SelectedFromDateTime, SelectedToDateTime, UiFirstEventIndex, UiLastEventIndex))
                    {
                        ReportEvents.Add(occupancyEvent);
                    }
                    break;
                case "PEOPLECOUNT":
                    foreach (var peopleCountEvent in _dBService.GetPeopleCountEvents(SelectedFromDateTime, SelectedToDateTime, UiFirstEventIndex, UiLastEventIndex))
                    {
                        ReportEvents.Add(peopleCountEvent);
                    }
                    break;
                case "SOCIALDISTANCEMONITORING":
                    foreach (var socialDistanceEvent in _dBService.GetSocialDistanceEvents(SelectedFromDateTime, SelectedToDateTime, UiFirstEventIndex, UiLastEventIndex))
                    {
                        ReportEvents.Add(socialDistanceEvent);
                    }
                    break;
                case "SVD":
                    foreach (var svdEvent in _dBService.GetSpeedViolationEvents(SelectedFromDateTime, SelectedToDateTime, UiFirstEventIndex, UiLastEventIndex))
                    {
                        ReportEvents.Add(svdEvent);
                    }
                    break;
                case "THERMAL":
                    foreach (var thermalEvent in _dBService.GetThermalEvents(SelectedFromDateTime, SelectedToDateTime, UiFirstEventIndex, UiLastEventIndex))
                    {
                        ReportEvents.Add(thermalEvent);
                    }
                    break;
                case "RLVD":
                    foreach (var rlvdEvent in _dBService.GetRedLightViolationEvents(SelectedFromDateTime, SelectedToDateTime, UiFirstEventIndex, UiLastEventIndex))
                    {
                        ReportEvents.Add(rlvdEvent);
                    }
                    break;
                case "VEHICLECLASSIFICATION":
                    foreach (var vehicleClassificationEvent in _dBService.GetVehicleClassificationEvents(SelectedFromDateTime, SelectedToDateTime, UiFirstEventIndex, UiLastEventIndex))
                    {
                        ReportEvents.Add(vehicleClassificationEvent);
                    }
                    break;
                case "VEHICLECOUNT":
                    foreach (var vehicleCountEvent in _dBService.GetVehicleCountEvents(SelectedFromDateTime, SelectedToDateTime, UiFirstEventIndex, UiLastEventIndex))
                    {
                        ReportEvents.Add(vehicleCountEvent);
                    }
                    break;
            }
        }

        /// <summary>
        /// Resets to page 1 from TotalEvents. With 60 events the pages are 3 and the bounds 1–25;
        /// with 10 events there is 1 page with bounds 1–10; with 0 events the ceiling gives 0, so
        /// the page count is forced to 1 and both bounds to 0.
        /// </summary>
        private void UpdateHelpingVariables()
        {
            try
            {
                // The float cast makes the division fractional so Ceiling can round it up: 60 /
                // 25.0 = 2.4 becomes 3, where integer division would give 2.
                TotalNumberOfPages = (int)Math.Ceiling(TotalEvents / (float)_eventsCountPerPage);
                CurrentPageIndex = 1;
                UiFirstEventIndex = 1;
                UiLastEventIndex = _eventsCountPerPage;

                if (TotalEvents == 0)
                {
                    TotalNumberOfPages = 1;
                    UiFirstEventIndex = 0;
                    UiLastEventIndex = 0;
                }
                else if (TotalEvents < _eventsCountPerPage)
                {
                    UiLastEventIndex = TotalEvents;
                }
            }
            catch (Exception ex)
            {
                this.Logger.Log("Unable to update pagination variables" + ex.Message, LogType.Error);
            }
        }

        /// <summary>
        /// Reruns validation, which refreshes TotalEvents, so the export uses the count for the
        /// current filter even if Apply was never pressed. Being async void, it cannot be awaited,
        /// so every exception is caught and reported here.
        /// </summary>
        private async void ExecuteExportToSelectedFormatCommand(object obj)
        {
            try
            {
                //if any validation fails return
                if (!ValidateUserSelectedValues()) { return;}
                
                if (SelectedExportFormat == null)
                {
                    System.Windows.Forms.MessageBox.Show("Select a format to export", "Invalid selection");
                    return;
                }

                // A cancelled dialog returns null and ends the export with no message.
                this._selectedFolderPath = GetSelectedFolderPath();

                if(_selectedFolderPath == null)
                {
                    return;
                }

                if (this._selectedExportFormat == "Excel")
                {
                    ExportToExcel exportToExcel = new ExportToExcel(SelectedAnalyticType, SelectedFromDateTime, SelectedToDateTime, _firstEventIndexToExport, TotalEvents, _selectedFolderPath);
                    // Set just before the background work and cleared after it; the finally block
                    // also clears it if the exporter throws.
                    _currentlyExporting = true;
                    // Task.Run keeps the export off the UI thread; the await resumes on the
                    // captured context, where the message box is then shown.
                    await Task.Run(() => exportToExcel.ExportSelectedAnalyticsEvents());
                    _currentlyExporting = false;
                }
                else
                {
                    // Any format other than "Excel" reaches this branch.
                    ExportToPdf exportToPdf = new ExportToPdf(SelectedAnalyticType, SelectedFromDateTime, SelectedToDateTime, _firstEventIndexToExport, TotalEvents, _selectedFolderPath);
                    _currentlyExporting = true;
                    await Task.Run(() => exportToPdf.ExportSelectedAnalyticsEvents());
                    _currentlyExporting = false;
                }

                System.Windows.Forms.MessageBox.Show("Exported " + SelectedExportFormat + " file to " + _selectedFolderPath, "Export Successful");
            }
            catch (Exception ex)
            {
                this.Logger.Log("Unable to export file to excel format" + ex.Message, LogType.Error);
                System.Windows.Forms.MessageBox.Show("Failed to Export file", "Export Unsuccessful");
            }
            finally
            {
                _currentlyExporting = false;
            }
        }

        #endregion

        /// <summary>
        /// Checks, in order, that the start date is not after the end date, that an analytic type
        /// is chosen, and that the range holds at least one event; each failure shows its own
        /// message box and returns false.
        /// </summary>
        private bool ValidateUserSelectedValues()
        {
            // Compares dates only, so a start time later than the end time on the same day is not
            // rejected here.
            if (SelectedFromDate.Date > SelectedToDate.Date)
            {
                System.Windows.Forms.MessageBox.Show("Selected date is invalid");
                return false;
            }

            if (SelectedAnalyticType == null)
            {
                System.Windows.Forms.MessageBox.Show("Select an Analytic to export events");
                return false;
            }

            // Runs only after the first two checks pass; the count is kept in TotalEvents for the
            // caller's paging or export.
            TotalEvents = _dBService.GetSelectedAnalyticEventsCount(SelectedFromDateTime, SelectedToDateTime, SelectedAnalyticType);
            if (TotalEvents == 0)
            {
                System.Windows.Forms.MessageBox.Show("Selected Analytics type doesn't have any events for selected time range");
                return false;
            }
            return true;
        }

        /// <summary>
        /// Opens a folder picker; GetValueOrDefault treats a null result like a cancel, so only a
        /// confirmed choice returns a path.
        /// </summary>
        private string GetSelectedFolderPath()
        {
            Ookii.Dialogs.Wpf.VistaFolderBrowserDialog dialog = new Ookii.Dialogs.Wpf.VistaFolderBrowserDialog();
            bool? result = dialog.ShowDialog();
            if (result.GetValueOrDefault())
            {
                return dialog.SelectedPath;
            }
            return null;
        }
        

        protected override void SubscribeToAnalytics()
        {
            //Meldetra reports doesn't need to subscribe to analytics mqtt topic events
        }

        protected override void UnSubscribeToAnalytics()
        {
            //Meldetra reports doesn't need to subscribe to analytics mqtt topic events
        }

        public override void Dispose()
        {
            //No need to dispose anything since there are no timers in this view
        }
    }
}
