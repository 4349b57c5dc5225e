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
    /// View model for red light violation events: it listens on "RLVD", stores each violation and
    /// updates the display.
    /// </summary>
    public class MeldetraRedLightViolationViewModel : MeldetraBaseViewModel
    {
        #region Constructor
        public MeldetraRedLightViolationViewModel()
        {
            SubscribeToAnalytics();
        }
        #endregion
        #region Event Handlers
        private void MQTTService_AnalyticsEventOccurred(string topic, string analyticsEvent, string edgeDeviceIp)
        {
            var analyticsType = topic.Split('/').LastOrDefault();
            // Only topics ending in lowercase "rlvd" pass; the same event also delivers other
            // analytics types, which are ignored.
            if (analyticsType != "RLVD".ToLower())
                return;
            var topicStrings = topic.Split('/');
            // The second topic segment is used as the camera name; a topic without it throws.
            var _cameraName = topicStrings[1];

            // Everything below runs later on the UI thread at Background priority, after this
            // handler has already returned.
            System.Windows.Application.Current.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Background, new Action(() =>
            {
            Logger.Log("JSON Respose from Analytics Server: " + analyticsType, LogType.Information);
            // Store analytics in DB
            var analyticsData = AnalyticsEventFactory.GetEventObject(analyticsType, analyticsEvent) as RedLightViolationEvent;

            // IP Address and its camera name are transmitting from the edge app without any logic in the edge app,, so in the analytics plugin we need to check wheather both IPaddress and Occupancy event to be added or not.... so now it should be handled from the Edge App.
            if (CameraSettings.AnalyticsCameras.Count > 0)
            {
                if (CameraSettings.AnalyticsCameras.Any(c => c.Name.Equals(_cameraName)))
                {
                    var cameraObj = CameraSettings.AnalyticsCameras.FirstOrDefault(c => c.Name.Equals(_cameraName));
                    analyticsData.IPAddress = cameraObj.IpAddress;
                }
            }
            if (analyticsData.Image != null)
            {
                analyticsData.RelativeImagePath = _storageService.GetRelativeFilePathForImage(analyticsData);
                analyticsData.AbsoluteImagePath = Path.Combine(_storageService.GetConfiguredStoragePath(), analyticsData.RelativeImagePath);
                // We don't want to store image in DB, So we are storing only the Image path and not the image.
                analyticsData.Image = string.Empty;
            }
            analyticsData.CameraName = _cameraName;
            // Milliseconds are removed by formatting and parsing, e.g. 07:45:12.500 becomes
            // 07:45:12.
            analyticsData.DateTime = Convert.ToDateTime(DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss"));
            using (var ctx = _dBService.GetDbContext())
            {
                ctx.RedLightViolationEvents.Add(analyticsData);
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
            MQTTService.SubscribeToTopic("RLVD");
        }

        protected override void UnSubscribeToAnalytics()
        {
            MQTTService.AnalyticsEventOccurred -= MQTTService_AnalyticsEventOccurred;
            MQTTService.UnSubscribeFromTopic("RLVD");
        }

        #endregion
        #region Interface Implementation
        /// <summary>
        /// Dispose is the only place that detaches from the MQTT service and unsubscribes from the
        /// topic.
        /// </summary>
        public override void Dispose()
        {
            UnSubscribeToAnalytics();
        }
        #endregion
    }
}
