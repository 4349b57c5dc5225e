/*
 * Turns loitering messages from the shared MQTT event into saved, displayed events. The
 * constructor subscribes and Dispose unsubscribes, so the instance listens only while its view is
 * open. For a matching topic, the handler takes the camera name from the second topic segment.
 * Then, on the dispatcher, it builds a LoitteringEvent from the payload and fills in the camera
 * IP, image paths, name and time. It saves the event to LoitteringEvents through a short-lived DB
 * context and passes it to UpdateUI.
 */
using Meldetra.Logger;
using Meldetra.Models;
using Meldetra.Models.Events;
using System;
using System.Data.Entity;
using System.IO;
using System.Linq;
using System.Windows;

namespace Meldetra.Client.ViewModels
{
    /// <summary>
    /// View model for loitering events: it listens on "LOITERINGDETECTION", stores each event and
    /// updates the display.
    /// </summary>
    public class MeldetraLoitteringViewModel : MeldetraBaseViewModel
    {
        #region Constructor
        public MeldetraLoitteringViewModel()
        {
            SubscribeToAnalytics();
        }
        #endregion
        #region Event Handlers
        private void MQTTService_AnalyticsEventOccurred(string topic, string analyticsEvent, string edgeDeviceIp)
        {
            // The type is the text after the last '/': for "x/Door/loiteringdetection" it is
            // "loiteringdetection", and the camera name below is "Door".
            var analyticsType = topic.Split('/').LastOrDefault();
            // Only topics whose last segment is exactly "loiteringdetection" in lowercase pass;
            // everything else returns here.
            if (analyticsType != "LOITERINGDETECTION".ToLower())
                return;
            var topicStrings = topic.Split('/');
            var _cameraName = topicStrings[1];

            // The remaining work is queued on the UI dispatcher, so RecentEvents, which the view
            // binds to, is changed only there.
            System.Windows.Application.Current.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Background, new Action(() =>
            {
                Logger.Log("JSON Respose from Analytics Server: " + analyticsType, LogType.Information);
                // Store analytics in DB
                var analyticsData = AnalyticsEventFactory.GetEventObject(analyticsType, analyticsEvent) as LoitteringEvent;

                // A configured camera whose name matches supplies its IP address, and the first
                // match wins. With no match, the IP is left as parsed from the payload.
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
                // Keeps whole seconds only: 18:04:59.900 is stored as 18:04:59, because the
                // fraction is formatted away and parsed back.
                analyticsData.DateTime = Convert.ToDateTime(DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss"));
                // The context lives only for this one insert and is disposed right after
                // SaveChanges.
                using (var ctx = _dBService.GetDbContext())
                {
                    ctx.LoitteringEvents.Add(analyticsData);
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
            MQTTService.SubscribeToTopic("LOITERINGDETECTION");
        }

        protected override void UnSubscribeToAnalytics()
        {
            // Unhooking the same method group means this instance receives no further messages
            // once Dispose has run.
            MQTTService.AnalyticsEventOccurred -= MQTTService_AnalyticsEventOccurred;
            MQTTService.UnSubscribeFromTopic("LOITERINGDETECTION");
        }

        #endregion
        #region Interface Implementation
        public override void Dispose()
        {
            UnSubscribeToAnalytics();
        }
        #endregion
    }
}
