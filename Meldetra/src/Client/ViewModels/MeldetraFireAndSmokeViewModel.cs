/*
 * Receives fire-and-smoke analytics messages over MQTT and records each one as a
 * FireAndSmokeEvent. Topic filtering runs on the calling thread, and everything else is queued
 * onto the WPF dispatcher. Queued work fills in camera details, image paths and time, adds the
 * event to FireAndSmokeEvents, saves it and passes it with the camera name to UpdateUI.
 * Subscription starts in the constructor and ends in Dispose.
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
    public class MeldetraFireAndSmokeViewModel : MeldetraBaseViewModel
    {
        public MeldetraFireAndSmokeViewModel() : base()
        {
            SubscribeToAnalytics();
        }

        private void MQTTService_AnalyticsEventOccurred(string topic, string analyticsEvent, string edgeDeviceIp)
        {
            var analyticsType = topic.Split('/').LastOrDefault();
            // Every view model hooked to AnalyticsEventOccurred sees this event. A topic such as
            // "a/Gate2/firesmokedetection" passes this check and yields "Gate2" as the camera
            // name; other last segments return here.
            if (analyticsType != "FIRESMOKEDETECTION".ToLower())
                return;
            var topicArray = topic.Split('/');
            //Get the camera name                
            var _cameraName = topicArray[1];
            // The topic is parsed before queuing, so the lambda captures only the camera name, the
            // type and the raw payload.
            System.Windows.Application.Current.Dispatcher.BeginInvoke(
             DispatcherPriority.Background,
             new Action(() =>
             {
                 Logger.Log("JSON Respose from Analytics Server: " + analyticsType, LogType.Information);

                 var eventObject = AnalyticsEventFactory.GetEventObject(analyticsType, analyticsEvent) as ES.FireAndSmokeEvent;
                // Both checks are done before the lookup, so the IP is copied only when a camera
                // with an exactly equal Name is configured.
                if(CameraSettings.AnalyticsCameras.Count > 0)
                    if (CameraSettings.AnalyticsCameras.Any(c => c.Name.Equals(_cameraName)))
                    {
                            var ps = CameraSettings.AnalyticsCameras.FirstOrDefault(c => c.Name.Equals(_cameraName));
                            eventObject.IPAddress = ps.IpAddress;
                    }
                if (eventObject.Image != null)
                {
                    // The relative path is computed from the event, and the absolute path joins it
                    // to the configured storage root.
                    eventObject.RelativeImagePath = _storageService.GetRelativeFilePathForImage(eventObject);
                    eventObject.AbsoluteImagePath = Path.Combine(_storageService.GetConfiguredStoragePath(), eventObject.RelativeImagePath);
                    eventObject.Image = string.Empty;
                }
                
                eventObject.CameraName = _cameraName;
                // Keeps only whole seconds: 08:03:09.512 is stored as 08:03:09.
                eventObject.DateTime = Convert.ToDateTime(DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss"));
                using (var context = _dBService.GetDbContext())
                {   
                    context.FireAndSmokeEvents.Add(eventObject);
                    context.SaveChanges();
                }
                UpdateUI(eventObject,_cameraName);
             }));
        }

        protected override void SubscribeToAnalytics()
        {
            // The handler is attached before the topic subscription, so messages delivered right
            // after subscribing already have a listener.
            MQTTService.AnalyticsEventOccurred += MQTTService_AnalyticsEventOccurred;
            MQTTService.SubscribeToTopic("FIRESMOKEDETECTION");
        }

        protected override void UnSubscribeToAnalytics()
        {
            MQTTService.AnalyticsEventOccurred -= MQTTService_AnalyticsEventOccurred;
            MQTTService.UnSubscribeFromTopic("FIRESMOKEDETECTION");
        }

        public override void Dispose()
        {
            UnSubscribeToAnalytics();
        }
    }
}
