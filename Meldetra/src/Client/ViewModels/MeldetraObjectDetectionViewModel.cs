using Meldetra.Logger;
using Meldetra.Models;
using Meldetra.Models.Events;
using System;
using System.IO;
using System.Linq;
using System.Windows;

namespace Meldetra.Client.ViewModels
{
    /// <summary>
    /// View model for object detection events: it listens on the "OBJECTS" topic, stores each
    /// matching event and pushes it to the display.
    /// </summary>
    public class MeldetraObjectDetectionViewModel : MeldetraBaseViewModel
    {
        #region Constructor
        public MeldetraObjectDetectionViewModel()
        {
            SubscribeToAnalytics();
        }
        #endregion
        #region Event Handlers
        private void MQTTService_AnalyticsEventOccurred(string topic, string analyticsEvent, string edgeDeviceIp)
        {
            var analyticsType = topic.Split('/').LastOrDefault();
            // Only the last topic segment picks the handler; "OBJECTS".ToLower() means the topic
            // must end in lowercase "objects", so an uppercase segment is dropped here.
            if (analyticsType != "OBJECTS".ToLower())
                return;

            var topicStrings = topic.Split('/');
            // The second topic segment is taken as the camera name, so a topic with fewer than two
            // segments throws here, before anything is queued.
            var _cameraName = topicStrings[1];

            // Parsing, the database write and the display update all run later on the UI
            // dispatcher at Background priority, so this handler returns before the event is
            // stored.
            System.Windows.Application.Current.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Background, new Action(() =>
            {
            Logger.Log("JSON Respose from Analytics Server: " + analyticsType, LogType.Information);
            // Store analytics in DB
            var analyticsData = AnalyticsEventFactory.GetEventObject(analyticsType, analyticsEvent) as ObjectDetectionEvent;

            // IP Address and its camera name are transmitting from the edge app without any logic in the edge app,, so in the analytics plugin we need to check wheather both IPaddress and Occupancy event to be added or not.... so now it should be handled from the Edge App.
            if (CameraSettings.AnalyticsCameras.Count > 0)
            {
                if (CameraSettings.AnalyticsCameras.Any(c => c.Name.Equals(_cameraName)))
                {
                    var cameraObj = CameraSettings.AnalyticsCameras.FirstOrDefault(c => c.Name.Equals(_cameraName));
                    analyticsData.IPAddress = cameraObj.IpAddress;
                }
            }
            if(analyticsData.Image != null)
            {
                analyticsData.RelativeImagePath = _storageService.GetRelativeFilePathForImage(analyticsData);
                analyticsData.AbsoluteImagePath = Path.Combine(_storageService.GetConfiguredStoragePath(), analyticsData.RelativeImagePath);
                // We don't want to store image in DB, So we are storing only the Image path and not the image.
                analyticsData.Image = string.Empty;
            }
            analyticsData.CameraName = _cameraName;
            // Formatting and parsing back cuts the sub-second part, e.g. 14:03:07.845 is stored as
            // 14:03:07.
            analyticsData.DateTime = Convert.ToDateTime(DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss"));
            using (var ctx = _dBService.GetDbContext())
            {
                ctx.ObjectDetectionEvents.Add(analyticsData);
                ctx.SaveChanges();
            }
            // Update UI
            UpdateUI(analyticsData, _cameraName);
            }));
        }
        #endregion

        #region Analytics Event Subscription
        protected override void SubscribeToAnalytics()
        {
            MQTTService.AnalyticsEventOccurred += MQTTService_AnalyticsEventOccurred;
            MQTTService.SubscribeToTopic("OBJECTS");
        }

        protected override void UnSubscribeToAnalytics()
        {
            MQTTService.AnalyticsEventOccurred -= MQTTService_AnalyticsEventOccurred;
            MQTTService.UnSubscribeFromTopic("OBJECTS");
        }

        #endregion
        #region Interface Implementation
        /// <summary>
        /// Dispose both detaches the handler and unsubscribes from the topic, so events stop
        /// arriving for this view model.
        /// </summary>
        public override void Dispose()
        {
            UnSubscribeToAnalytics();
        }
        #endregion
    }
}
