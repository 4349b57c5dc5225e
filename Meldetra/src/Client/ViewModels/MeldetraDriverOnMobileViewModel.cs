/*
 * Turns driver-on-mobile analytics messages from MQTT into stored events and UI updates. The
 * constructor attaches the handler and subscribes to the topic. The handler filters by topic and
 * then queues the rest onto the WPF dispatcher. There it builds the event, fills in the camera IP,
 * image paths, camera name and time, saves it through a new database context and calls UpdateUI.
 * Dispose undoes the subscription.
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
    public class MeldetraDriverOnMobileViewModel : MeldetraBaseViewModel
    {
        public MeldetraDriverOnMobileViewModel() : base()
        {
            SubscribeToAnalytics();
        }

        private void MQTTService_AnalyticsEventOccurred(string topic, string analyticsEvent, string edgeDeviceIp)
        {
            // The handler receives every analytics event the service raises, so it keeps only
            // topics whose last segment is "driveronmobile". For example, "x/Cam1/driveronmobile"
            // passes, and its second segment, "Cam1", becomes the camera name.
            var analyticsType = topic.Split('/').LastOrDefault();
            if (analyticsType != "DRIVERONMOBILE".ToLower())
                return;
            var topicArray = topic.Split('/');
            //Get the camera name                
            var _cameraName = topicArray[1];
            // The work is queued at Background priority on the UI dispatcher and the handler
            // returns at once; the save and UpdateUI then run on the UI thread.
            System.Windows.Application.Current.Dispatcher.BeginInvoke(
             DispatcherPriority.Background,
             new Action(() =>
             {
                 Logger.Log("JSON Respose from Analytics Server: " + analyticsType, LogType.Information);

                 var eventObject = AnalyticsEventFactory.GetEventObject(analyticsType, analyticsEvent) as ES.DriverOnMobileEvent;
                if(CameraSettings.AnalyticsCameras.Count > 0)
                    if (CameraSettings.AnalyticsCameras.Any(c => c.Name.Equals(_cameraName)))
                    {
                            var ps = CameraSettings.AnalyticsCameras.FirstOrDefault(c => c.Name.Equals(_cameraName));
                            eventObject.IPAddress = ps.IpAddress;
                    }
                if (eventObject.Image != null)
                {
                    eventObject.RelativeImagePath = _storageService.GetRelativeFilePathForImage(eventObject);
                    eventObject.AbsoluteImagePath = Path.Combine(_storageService.GetConfiguredStoragePath(), eventObject.RelativeImagePath);
                    eventObject.Image = string.Empty;
                }
                
                eventObject.CameraName = _cameraName;
                // Formatting to whole seconds and parsing back drops the fraction, so 10:15:42.731
                // becomes 10:15:42.
                eventObject.DateTime = Convert.ToDateTime(DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss"));
                using (var context = _dBService.GetDbContext())
                {   
                    context.DriverOnMobileEvents.Add(eventObject);
                    context.SaveChanges();
                }
                UpdateUI(eventObject, _cameraName);
             }));
        }

        protected override void SubscribeToAnalytics()
        {
            MQTTService.AnalyticsEventOccurred += MQTTService_AnalyticsEventOccurred;
            MQTTService.SubscribeToTopic("DRIVERONMOBILE");
        }

        protected override void UnSubscribeToAnalytics()
        {
            MQTTService.AnalyticsEventOccurred -= MQTTService_AnalyticsEventOccurred;
            MQTTService.UnSubscribeFromTopic("DRIVERONMOBILE");
        }

        public override void Dispose()
        {
            UnSubscribeToAnalytics();
        }
    }
}
