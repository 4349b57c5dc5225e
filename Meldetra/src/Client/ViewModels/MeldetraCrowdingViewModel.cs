/*
 * Receives crowding analytics messages over MQTT, flattens each into one CrowdingEvent, saves it
 * to the database and shows it in RecentEvents, a newest-first list capped at MaxEvents. Each
 * message is parsed as CrowdingEventMQTT and given the camera name, address, image paths and time
 * before being copied into the stored entity. BookMarkEvent subscribers are told of each event
 * after it is listed. The constructor subscribes, and Dispose removes both the handler and the
 * topic subscription.
 */
#region using directives

using System;
using System.Collections.ObjectModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows;
using Meldetra.DAL;
using Meldetra.Models;
using Meldetra.Models.Events;
using VideoOS.Platform.Messaging;
using Meldetra.Client.ViewModels;
using Meldetra.Logger;
using Newtonsoft.Json;

#endregion

namespace Meldetra.Client.ViewModels
{
    public class MeldetraCrowdingViewModel : MeldetraBaseViewModel
    {
        private ObservableCollection<CrowdingEvent> _recentevents;
        /// <summary>
        /// Replacing the collection raises PropertyChanged, so bindings switch to the new instance
        /// instead of keeping the old one.
        /// </summary>
        public ObservableCollection<CrowdingEvent> RecentEvents
        {
            get { return _recentevents; }
            set
            {
                _recentevents = value;
                RaisePropertyChanged(nameof(RecentEvents));
            }
        }

        /// <summary>
        /// Raised with the camera name and the saved CrowdingEvent each time one is inserted into
        /// RecentEvents.
        /// </summary>
        public event Action<string,object> BookMarkEvent;

        public MeldetraCrowdingViewModel() : base()
        {
            SubscribeToAnalytics();

            RecentEvents = new ObservableCollection<CrowdingEvent>();
        }

        /// <summary>
        /// Only topics ending in the lowercase segment crowding are handled. The second segment
        /// names the camera, for example Hall2 in site/Hall2/crowding.
        /// </summary>
        private void MQTTService_AnalyticsEventOccurred(string topic,string analyticsEvent, string edgeDeviceIp)
        {
            var analyticsType = topic.Split('/').LastOrDefault();

            if (analyticsType != "CROWDING".ToLower())
            {
                return;
            }

            var topicparts = topic.Split('/');
            string _cameraName = topicparts[1];

            // The work is queued on the dispatcher at Background priority, so RecentEvents is
            // changed on the UI thread and not on the MQTT callback thread.
            Application.Current.Dispatcher.BeginInvoke(new Action(() =>
            {
                Logger.Log("JSON Respose from Analytics Server: " + analyticsType);
                var obj = AnalyticsEventFactory.GetEventObject(analyticsType, analyticsEvent);

                var crowdingDetails = obj as CrowdingEventMQTT;

                if (CameraSettings.AnalyticsCameras.Count > 0)
                {
                    if (CameraSettings.AnalyticsCameras.Any(c => c.Name.Equals(_cameraName)))
                    {
                        var camera = CameraSettings.AnalyticsCameras.FirstOrDefault(c => c.Name.Equals(_cameraName));
                        crowdingDetails.IPAddress = camera.IpAddress;
                    }
                }
                // When an image is present, the paths come from the storage service and the image
                // text is cleared, so only the paths reach the saved entity.
                if (crowdingDetails.Image != null)
                {
                    crowdingDetails.RelativeImagePath = _storageService.GetRelativeFilePathForImage(crowdingDetails);
                    crowdingDetails.AbsoluteImagePath = Path.Combine(_storageService.GetConfiguredStoragePath(), crowdingDetails.RelativeImagePath);
                    crowdingDetails.Image = string.Empty;
                }

                crowdingDetails.CameraName = _cameraName;
                // Formatting and reparsing the local time drops fractional seconds, so
                // 10:15:07.842 becomes 10:15:07.
                crowdingDetails.DateTime = Convert.ToDateTime(DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss"));

                // Only the first CrowdingDetails entry is kept. An empty list gives Name null and
                // Status 0, while the other fields still copy over.
                CrowdingEvent crowdingObject = new CrowdingEvent
                {
                    AbsoluteImagePath = crowdingDetails.AbsoluteImagePath,
                    RelativeImagePath = crowdingDetails.RelativeImagePath,
                    Name = crowdingDetails.CrowdingDetails.Count>0? crowdingDetails.CrowdingDetails[0].Name:null,
                    Status = crowdingDetails.CrowdingDetails.Count>0? crowdingDetails.CrowdingDetails[0].Status:0,
                    DateTime = crowdingDetails.DateTime,
                    CameraName = crowdingDetails.CameraName,
                    IPAddress = crowdingDetails.IPAddress,
                    EventType = crowdingDetails.EventType
                };
                using (var db = _dBService.GetDbContext())
                {
                    db.CrowdingEvents.Add(crowdingObject);
                    db.SaveChanges();
                }

                UpdateCrowdingUI(crowdingObject, _cameraName);


            }), System.Windows.Threading.DispatcherPriority.Background);
        }

        protected void UpdateCrowdingUI(CrowdingEvent newEvent, string cameraName)
        {
            // Any failure in the list update or in a BookMarkEvent handler is logged as an error
            // and does not propagate into the dispatcher callback.
            try
            {
                // With MaxEvents 5 and five items, the oldest item at index 4 is removed before
                // the new one goes to index 0. The equality check keeps the cap only while the
                // count reaches MaxEvents exactly.
                if (RecentEvents.Count == MaxEvents)
                {
                    RecentEvents.RemoveAt(MaxEvents - 1);
                }

                RecentEvents.Insert(0, newEvent);

                BookMarkEvent?.Invoke(cameraName,newEvent);

            }
            catch (Exception ex)
            {
                Logger.Log("Failed to update UI " + ex.Message, LogType.Error, true);
            }
        }

        protected override void SubscribeToAnalytics()
        {
            MQTTService.AnalyticsEventOccurred += MQTTService_AnalyticsEventOccurred;
            MQTTService.SubscribeToTopic("CROWDING");

        }


        protected override void UnSubscribeToAnalytics()
        {
            MQTTService.AnalyticsEventOccurred -= MQTTService_AnalyticsEventOccurred;
            MQTTService.UnSubscribeFromTopic("CROWDING");
        }

        public override void Dispose()
        {
           
           
            UnSubscribeToAnalytics();
        }

       
    }
}
