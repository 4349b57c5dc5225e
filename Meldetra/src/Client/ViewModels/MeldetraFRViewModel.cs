/*
 * Handles "fr" analytics messages. It checks the MQTT topic and takes the camera name from the
 * topic's second segment. Then, on the UI dispatcher, it builds an FREvent, copies the matching
 * camera's IP and replaces the image content with storage paths. It stamps the camera name and
 * time, saves the event to FREvents and calls UpdateUI. The constructor subscribes and Dispose
 * unsubscribes.
 */
using Meldetra.Logger;
using Meldetra.Models;
using System;
using System.Linq;
using System.Windows.Threading;
using System.IO;

using ES = Meldetra.Models.Events;
namespace Meldetra.Client.ViewModels
{
    public class MeldetraFRViewModel : MeldetraBaseViewModel
    {
        public MeldetraFRViewModel() : base()
        {
            SubscribeToAnalytics();
        }

        private void MQTTService_AnalyticsEventOccurred(string topic, string analyticsEvent, string edgeDeviceIp)
        {
            var analyticsType = topic.Split('/').LastOrDefault();
            // Only topics whose last segment is exactly "fr" pass, because the string comparison
            // is case-sensitive.
            if (analyticsType != "FR".ToLower())
                return;
            var topicArray = topic.Split('/');
            //Get the camera name                
            var _cameraName = topicArray[1];
            System.Windows.Application.Current.Dispatcher.BeginInvoke(
             DispatcherPriority.Background,
             new Action(() =>
             {
                 Logger.Log("JSON Respose from Analytics Server: " + analyticsType, LogType.Information);

                var eventObject = AnalyticsEventFactory.GetEventObject(analyticsType, analyticsEvent) as ES.FREvent;
                // The IP comes from the first configured camera whose Name equals the topic's
                // camera name exactly; with no match, the IPAddress set by the factory stays.
                if(CameraSettings.AnalyticsCameras.Count > 0)
                    if (CameraSettings.AnalyticsCameras.Any(c => c.Name.Equals(_cameraName)))
                    {
                            var ps = CameraSettings.AnalyticsCameras.FirstOrDefault(c => c.Name.Equals(_cameraName));
                            eventObject.IPAddress = ps.IpAddress;
                    }
                // The paths are derived from the event first, and only then is Image emptied, so
                // the saved row carries the paths instead of the image content.
                if (eventObject.Image != null)
                {
                    eventObject.RelativeImagePath = _storageService.GetRelativeFilePathForImage(eventObject);
                    eventObject.AbsoluteImagePath = Path.Combine(_storageService.GetConfiguredStoragePath(), eventObject.RelativeImagePath);
                    eventObject.Image = string.Empty;
                }
                
                eventObject.CameraName = _cameraName;
                eventObject.DateTime = Convert.ToDateTime(DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss"));
                // A context is opened and disposed for each event, and the save finishes before
                // UpdateUI receives the event.
                using (var context = _dBService.GetDbContext())
                {   
                    context.FREvents.Add(eventObject);
                    context.SaveChanges();
                }
                UpdateUI(eventObject,_cameraName);
             }));
        }

        protected override void SubscribeToAnalytics()
        {
            MQTTService.AnalyticsEventOccurred += MQTTService_AnalyticsEventOccurred;
            MQTTService.SubscribeToTopic("FR");
        }

        /// <summary>
        /// Removes the same handler and topic that SubscribeToAnalytics added; Dispose calls this
        /// to stop delivery.
        /// </summary>
        protected override void UnSubscribeToAnalytics()
        {
            MQTTService.AnalyticsEventOccurred -= MQTTService_AnalyticsEventOccurred;
            MQTTService.UnSubscribeFromTopic("FR");
        }

        public override void Dispose()
        {
            UnSubscribeToAnalytics();
        }
    }
}
