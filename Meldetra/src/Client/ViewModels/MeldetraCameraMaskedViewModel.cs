/*
 * Listens for camera-masked analytics messages over MQTT and turns each into a CameraMaskedEvent.
 * It adds the camera name, address, image paths and time, saves the event to the database and
 * passes it to the base view model's UpdateUI. The constructor subscribes, and Dispose removes
 * both the handler and the topic subscription.
 */
#region using directives

using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using Meldetra.DAL;
using Meldetra.Models;
using Meldetra.Models.Events;
using VideoOS.Platform.Messaging;
using Meldetra.Logger;

#endregion

namespace Meldetra.Client.ViewModels
{
    public class MeldetraCameraMaskedViewModel : MeldetraBaseViewModel
    {
        public MeldetraCameraMaskedViewModel()
        {
            SubscribeToAnalytics();
        }

        /// <summary>
        /// Only topics whose last segment is the lowercase text cameramasked are handled. The
        /// second segment is taken as the camera name, so site/Door1/cameramasked yields Door1.
        /// </summary>
        private void MQTTService_AnalyticsEventOccurred(string topic,string analyticsEvent, string edgeDeviceIp)
        {
            var analyticsType = topic.Split('/').LastOrDefault();

            if (analyticsType != "CAMERAMASKED".ToLower())
            {
                return;
            }

            var topicparts = topic.Split('/');
            string _cameraName = topicparts[1];


            // Parsing, saving and the UI update are queued on the WPF dispatcher at Background
            // priority, so they run on the UI thread after more urgent work, not on the thread
            // that raised the event.
            Application.Current.Dispatcher.BeginInvoke(new Action(() =>
            {
                Logger.Log("JSON Respose from Analytics Server: " + analyticsType);
                var obj = AnalyticsEventFactory.GetEventObject(analyticsType, analyticsEvent);

                var cameraMaskedDetails = obj as CameraMaskedEvent;

                // IPAddress is set only when a configured analytics camera's name equals this one;
                // otherwise it keeps whatever the parsed event carried.
                if(CameraSettings.AnalyticsCameras.Count > 0)
                {
                    if (CameraSettings.AnalyticsCameras.Any(c => c.Name.Equals(_cameraName)))
                    {
                        var camera = CameraSettings.AnalyticsCameras.FirstOrDefault(c => c.Name.Equals(_cameraName));
                        cameraMaskedDetails.IPAddress = camera.IpAddress;
                    }
                }

                // When the message carried an image, both paths come from the storage service and
                // the image text is then cleared, so the saved row holds paths instead of image
                // data.
                if (cameraMaskedDetails.Image != null)
                {
                    cameraMaskedDetails.RelativeImagePath = _storageService.GetRelativeFilePathForImage(cameraMaskedDetails);
                    cameraMaskedDetails.AbsoluteImagePath = Path.Combine(_storageService.GetConfiguredStoragePath(), cameraMaskedDetails.RelativeImagePath);
                    cameraMaskedDetails.Image = string.Empty;
                }

                // Formatting and reparsing drops fractional seconds, so a local time of
                // 10:15:07.842 is stored as 10:15:07.
                cameraMaskedDetails.DateTime = Convert.ToDateTime(DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss"));
                cameraMaskedDetails.CameraName = _cameraName;

                using (var db = _dBService.GetDbContext())
                {
                    db.CameraMaskedEvents.Add(cameraMaskedDetails);
                    db.SaveChanges();
                }

                UpdateUI(cameraMaskedDetails,_cameraName);


            }), System.Windows.Threading.DispatcherPriority.Background);
        }



        protected override void SubscribeToAnalytics()
        {
            MQTTService.AnalyticsEventOccurred += MQTTService_AnalyticsEventOccurred;
            MQTTService.SubscribeToTopic("CAMERAMASKED");
              
        }

       


        protected override void UnSubscribeToAnalytics()
        {
            MQTTService.AnalyticsEventOccurred -= MQTTService_AnalyticsEventOccurred;
            MQTTService.UnSubscribeFromTopic("CAMERAMASKED");
        }

        public override void Dispose()
        {
            UnSubscribeToAnalytics();
        }

       
    }
}
