/*
 * Turns licence-plate analytics messages into stored LPR events and a newest-first, size-capped
 * RecentEvents list. The constructor subscribes the handler to the LPR topic, and Dispose removes
 * both the handler and the topic subscription, so an undisposed instance keeps receiving messages.
 * Each message is parsed, given the matching configured camera's IP address, dropped if the plate
 * is unreadable, and checked for a duplicate in the database. It then has its images downloaded
 * and stored, and is either inserted or used to update the existing row. UpdateLPRUI then mirrors
 * the outcome in RecentEvents, and all of that work runs on the UI dispatcher.
 */
using Meldetra.DAL;
using Meldetra.Logger;
using Meldetra.Models;
using Meldetra.Models.Events;
using Meldetra.Utilities;
using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Windows;

namespace Meldetra.Client.ViewModels
{
    public class MeldetraLPRViewModel : MeldetraBaseViewModel
    {
        #region Properties

        private ObservableCollection<LPREvent> _recentevents;

        /// <summary>
        /// Replacing the collection raises a change notification so a bound view picks up the new
        /// instance; adds and removes notify through the ObservableCollection itself.
        /// </summary>
        public ObservableCollection<LPREvent> RecentEvents
        {
            get
            {
                return _recentevents;
            }
            set
            {
                _recentevents = value;
                RaisePropertyChanged("RecentEvents");
            }
        }

        #endregion Properties

        #region Constructor

        public MeldetraLPRViewModel() : base()
        {
            SubscribeToAnalytics();
            RecentEvents = new ObservableCollection<LPREvent>();
        }

        #endregion Constructor

        #region Methods

        private void MQTTService_AnalyticsEventOccurred(string topic, string analyticsEvent, string edgeDeviceIp)
        {
            // The last slash-separated topic segment names the analytics type, and only the exact
            // lowercase "lpr" passes, so "a/Cam1/lpr" is handled and "a/Cam1/LPR" returns here.
            string analyticsType = topic.Split('/').LastOrDefault();
            if (analyticsType != "LPR".ToLower())
                return;

            // The rest is queued at Background priority on the application dispatcher because it
            // changes RecentEvents; any exception inside is logged and not rethrown.
            Application.Current.Dispatcher.BeginInvoke((Action)(() =>
            {
                try
                {
                    Logger.Log("JSON Respose from Analytics Server: " + analyticsType, LogType.Information);
                    var stSplit = topic.Split('/');
                    // The second topic segment is taken as the camera name, so "a/Cam1/lpr" gives
                    // "Cam1".
                    string _cameraName = stSplit[1];
                    LPREvent _objLPREvent = AnalyticsEventFactory.GetEventObject(analyticsType, analyticsEvent) as LPREvent;

                    if (CameraSettings.AnalyticsCameras.Count > 0)
                    {
                        // Names are compared case-sensitively; with no match, IPAddress keeps
                        // whatever the parsed event already held.
                        if (CameraSettings.AnalyticsCameras.Any(c => c.Name.Equals(_cameraName)))
                        {
                            Camera _camera = CameraSettings.AnalyticsCameras.FirstOrDefault(c => c.Name.Equals(_cameraName));
                            _objLPREvent.IPAddress = _camera.IpAddress;
                        }
                    }
                    // Plates shorter than seven characters or reported as "NOT READ" are discarded
                    // before any database or storage work.
                    if (_objLPREvent.VehicleNumber.Length < 7 || _objLPREvent.VehicleNumber.Equals("NOT READ"))
                    {
                        return;
                    }
                    _objLPREvent.CameraName = _cameraName;
                    // Formatting the current local time and parsing it back drops the fractional
                    // seconds.
                    _objLPREvent.DateTime = Convert.ToDateTime(DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss"));
                    _objLPREvent.EventType = "LPR";

                    // The duplicate check runs before image handling, so images are downloaded and
                    // saved on both the insert and the update path.
                    bool isDuplicate = _dBService.CheckExistingEventInDB(_objLPREvent);
                    if ( _objLPREvent.LPImage != null && _objLPREvent.VehicleImage != null)
                    {
                        // The image fields arrive as references resolved against the edge device
                        // address; each is downloaded as Base64, written to storage, and then
                        // cleared so the database row carries only file paths.
                        _objLPREvent.LPImage = Utils.GetDownloadedImageInBase64(Utils.ImageUriBuilder(edgeDeviceIp, _objLPREvent.LPImage));
                        _objLPREvent.VehicleImage = Utils.GetDownloadedImageInBase64(Utils.ImageUriBuilder(edgeDeviceIp, _objLPREvent.VehicleImage));

                        _storageService.SaveImagesAndGetPath(ref _objLPREvent);
                        _objLPREvent.AbsoluteVehicleImagePath = Path.Combine(_storageService.GetConfiguredStoragePath(), _objLPREvent.RelativeVehicleImagePath);
                        _objLPREvent.AbsoluteLPImagePath = Path.Combine(_storageService.GetConfiguredStoragePath(), _objLPREvent.RelativeLPImagePath);

                        _objLPREvent.LPImage = string.Empty;
                        _objLPREvent.VehicleImage = string.Empty;
                    }
                    if (!isDuplicate)
                    {
                        using (MeldetraPluginContext db = _dBService.GetDbContext())
                        {
                            db.LPREvents.Add(_objLPREvent);
                            db.SaveChanges();
                        }
                        UpdateLPRUI(_objLPREvent, _cameraName);
                    }
                    else
                    {
                        // A duplicate updates the existing row, and the list is only touched when
                        // that update reports success.
                        bool isSuccess = _dBService.UpdateExistingEventInDB(_objLPREvent);
                        if (isSuccess)
                        {
                            UpdateLPRUI(_objLPREvent, _cameraName, isDuplicate);
                        }
                    }
                }
                catch (Exception ex)
                {
                    Logger.Log("Failed to get LPR event data." + ex.Message, LogType.Error, true);
                }
            }), System.Windows.Threading.DispatcherPriority.Background);
        }

        /// <summary>
        /// Applies one event to RecentEvents: new events go to the top and raise BookMarkEvent,
        /// while duplicates replace the entry with the same VehicleId in place.
        /// </summary>
        private void UpdateLPRUI(LPREvent newEvent, string cameraName, bool isDuplicate = false)
        {
            try
            {
                // At capacity the last item is dropped first when an event is inserted below, so
                // the count stays at MaxEvents; a duplicate replaced in place drops nothing.
                if (RecentEvents.Count == MaxEvents && (!isDuplicate || !RecentEvents.Any(e => e.VehicleId == newEvent.VehicleId)))
                {
                    RecentEvents.RemoveAt(MaxEvents - 1);
                }
                if (!isDuplicate)
                {
                    RecentEvents.Insert(0, newEvent);
                    BookMarkEvent?.Invoke(cameraName, newEvent);
                }
                else
                {
                    // A duplicate that is no longer in the list is inserted at the top instead,
                    // without raising BookMarkEvent.
                    LPREvent _objLPREvent = RecentEvents.FirstOrDefault(e => e.VehicleId == newEvent.VehicleId);
                    if (_objLPREvent == null)
                    {
                        RecentEvents.Insert(0, newEvent);
                        return;
                    }
                    int index = RecentEvents.IndexOf(_objLPREvent);
                    RecentEvents[index] = newEvent;
                }
            }
            catch (Exception ex)
            {
                Logger.Log("Failed to update UI " + ex.Message, LogType.Error, true);
            }
        }

        /// <summary>
        /// Raised with the camera name and the event, only for events that were not already in the
        /// database.
        /// </summary>
        public event Action<string, object> BookMarkEvent;

        protected override void SubscribeToAnalytics()
        {
            MQTTService.AnalyticsEventOccurred += MQTTService_AnalyticsEventOccurred;
            MQTTService.SubscribeToTopic("LPR");
        }

        protected override void UnSubscribeToAnalytics()
        {
            MQTTService.AnalyticsEventOccurred -= MQTTService_AnalyticsEventOccurred;
            MQTTService.UnSubscribeFromTopic("LPR");
        }

        /// <summary>
        /// Stops both the local handler and the broker subscription for LPR.
        /// </summary>
        public override void Dispose()
        {
            UnSubscribeToAnalytics();
        }

        #endregion Methods
    }
}
