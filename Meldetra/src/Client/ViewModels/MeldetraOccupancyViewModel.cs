/*
 * Receives occupancy analytics messages from the MQTT service, turns each into an OccupancyEvent
 * and records it. The handler filters on the topic's last segment, then queues the rest on the WPF
 * dispatcher. There it fills in the camera IP, image paths and a timestamp, sums the zone counts,
 * saves the event through a fresh database context and notifies BookMarkEvent listeners. The
 * constructor subscribes and Dispose unsubscribes, so an instance stays attached until it is
 * disposed.
 */
using Meldetra.DAL;
using Meldetra.Logger;
using Meldetra.Models;
using Meldetra.Models.Events;
using System;
using System.IO;
using System.Linq;

namespace Meldetra.Client.ViewModels
{
    public class MeldetraOccupancyViewModel : MeldetraBaseViewModel
    {
        #region Private Members
        private OccupancyEvent _recentOccupancyEvent;
        private int _fullOccupancy;
        #endregion

        #region Public Properties
        public OccupancyEvent RecentOccupancyEvent
        {
            get { return _recentOccupancyEvent; }
            set
            {
                _recentOccupancyEvent = value;
                RaisePropertyChanged(nameof(RecentOccupancyEvent));
            }
        }
        public int FullOccupancy
        {
            get { return _fullOccupancy; }
            set
            {
                _fullOccupancy = value;
                RaisePropertyChanged(nameof(FullOccupancy));
            }
        }
        #endregion
        #region Events
        /// <summary>
        /// Raised after the save, with the camera name from the topic, the saved event and its
        /// summed zone count; it fires on the dispatcher thread.
        /// </summary>
        public event Action<string, object, int> BookMarkEvent;
        #endregion
        #region Constructor
        public MeldetraOccupancyViewModel()
        {
            SubscribeToAnalytics();
        }
        #endregion
        #region Event Handlers
        /// <summary>
        /// Topics are split on '/', with the camera name as the second segment and the analytics
        /// type as the last, so a/cam1/occupancy gives camera cam1.
        /// </summary>
        private void MQTTService_AnalyticsEventOccurred(string topic, string analyticsEvent, string edgeDeviceIp)
        {
            var analyticsType = topic.Split('/').LastOrDefault();
            // The comparison is case-sensitive against the lowercased literal, so only a last
            // segment spelled exactly occupancy gets through.
            if (analyticsType != "OCCUPANCY".ToLower())
                return;

            var topicStrings = topic.Split('/');
            var _cameraName = topicStrings[1];

            // BeginInvoke returns at once; parsing, saving and the property changes run later on
            // the UI dispatcher at background priority, so PropertyChanged is raised on that
            // thread.
            System.Windows.Application.Current.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Background, new Action(() =>
            {
                Logger.Log("JSON Respose from Analytics Server: " + analyticsType, LogType.Information);
                // Store analytics in DB
                var occupancyEvent = AnalyticsEventFactory.GetEventObject(analyticsType, analyticsEvent) as OccupancyEvent;

                // IP Address and its camera name are transmitting from the edge app without any logic in the edge app,, so in the analytics plugin we need to check wheather both IPaddress and Occupancy event to be added or not.... so now it should be handled from the Edge App.
                if (CameraSettings.AnalyticsCameras.Count > 0)
                {
                    if (CameraSettings.AnalyticsCameras.Any(c => c.Name.Equals(_cameraName)))
                    {
                        // If several cameras share the name, the first one's IP is used; with no
                        // match, IPAddress keeps whatever the factory set.
                        var cameraObj = CameraSettings.AnalyticsCameras.FirstOrDefault(c => c.Name.Equals(_cameraName));
                        occupancyEvent.IPAddress = cameraObj.IpAddress;
                    }
                }

                if (occupancyEvent.Image != null)
                {
                    occupancyEvent.RelativeImagePath = _storageService.GetRelativeFilePathForImage(occupancyEvent);
                    occupancyEvent.AbsoluteImagePath = Path.Combine(_storageService.GetConfiguredStoragePath(), occupancyEvent.RelativeImagePath);
                    // We don't want to store image in DB, So we are storing only the Image path and not the image.
                    occupancyEvent.Image = string.Empty;
                }
                occupancyEvent.CameraName = _cameraName;
                // Formatting to whole seconds and parsing back drops the fractional part, so
                // 10:15:30.742 is stored as 10:15:30.
                occupancyEvent.DateTime = Convert.ToDateTime(DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss"));
                RecentOccupancyEvent = occupancyEvent;
                int totalCount = 0;
                foreach (Zone z in RecentOccupancyEvent.Zones)
                {
                    totalCount += z.Count;
                }

                // This is the sum of all zone counts, so zones with 3, 0 and 5 give 8.
                FullOccupancy = totalCount;
                using (var ctx = _dBService.GetDbContext())
                {
                    ctx.OccupancyEvents.Add(RecentOccupancyEvent);
                    ctx.SaveChanges();
                }
                BookMarkEvent?.Invoke(_cameraName, RecentOccupancyEvent, FullOccupancy);
            }));
        }
        #endregion

        #region Analytics Event Subscription
        protected override void SubscribeToAnalytics()
        {
            MQTTService.AnalyticsEventOccurred += MQTTService_AnalyticsEventOccurred;
            MQTTService.SubscribeToTopic("OCCUPANCY");
        }

        protected override void UnSubscribeToAnalytics()
        {
            MQTTService.AnalyticsEventOccurred -= MQTTService_AnalyticsEventOccurred;
            MQTTService.UnSubscribeFromTopic("OCCUPANCY");
        }
        #endregion
        #region Interface Implementation
        /// <summary>
        /// Until this runs, the MQTT service's event keeps a reference to this instance and keeps
        /// calling its handler.
        /// </summary>
        public override void Dispose()
        {
            UnSubscribeToAnalytics();
        }
        #endregion
    }
}
