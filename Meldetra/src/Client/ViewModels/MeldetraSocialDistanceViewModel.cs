/*
 * Receives social distance monitoring events from the MQTT service, stores each one in the
 * database and passes it to the base view model's UpdateUI. The constructor subscribes the handler
 * and the topic, and Dispose removes both, so Dispose has to run for the handler to be detached
 * from MQTTService.
 */
using Meldetra.Models;
using System.IO;
using System.Linq;
using Meldetra.Logger;
using Meldetra.Models.Events;
using System;

namespace Meldetra.Client.ViewModels
{
    public class MeldetraSocialDistanceViewModel : MeldetraBaseViewModel
    {
        public MeldetraSocialDistanceViewModel()
        {
            SubscribeToAnalytics();
        }

        /// <summary>
        /// The same event also feeds other views, so the last topic segment is compared with the
        /// lowercase type name and other types are ignored; the second segment is the camera name,
        /// e.g. "x/Gate/socialdistancemonitoring" gives "Gate".
        /// </summary>
        private void MQTTService_AnalyticsEventOccurred(string topic, string analyticsEvent, string edgeDeviceIp)
        {
            string analyticsType = topic.Split('/').LastOrDefault();

            if (analyticsType != "SOCIALDISTANCEMONITORING".ToLower()) { return; }

            string[] strings = topic.Split('/');
            var _cameraName = strings[1];

            // Queued on the WPF dispatcher at background priority, so the handler returns at once
            // and parsing, saving and the UI update all run on the UI thread.
            System.Windows.Application.Current.Dispatcher.BeginInvoke(new System.Action(() =>
            {
                Logger.Log($"JSON Respose from Analytics Server: {analyticsType}", LogType.Information);

                //Converting analytics response event json string to appropriate objet
                var sdEvent = AnalyticsEventFactory.GetEventObject(analyticsType, analyticsEvent) as SocialDistanceEvent;

                //Checking for analytics camera configuration
                if (CameraSettings.AnalyticsCameras.Count > 0 && CameraSettings.AnalyticsCameras.Any(c => c.Name.Equals(_cameraName)))
                {
                    var analyticsCamera = CameraSettings.AnalyticsCameras.FirstOrDefault(c => c.Name.Equals(_cameraName));
                    // IPAddress is set only when a configured analytics camera has exactly this
                    // name.
                    sdEvent.IPAddress = analyticsCamera.IpAddress;
                }

                if (sdEvent.Image != null)
                {
                    #region Saving Image locally
                    sdEvent.RelativeImagePath = _storageService.GetRelativeFilePathForImage(sdEvent);
                    sdEvent.AbsoluteImagePath = Path.Combine(_storageService.GetConfiguredStoragePath(),sdEvent.RelativeImagePath);
                    // Blanked after the paths are set, so the saved row holds paths instead of the
                    // Image string.
                    sdEvent.Image = string.Empty;
                    #endregion
                }

                //Updating analytics recieved timestamp,camera name
                sdEvent.CameraName = _cameraName;
                // Local receive time, cut to whole seconds by formatting it and parsing it back.
                sdEvent.DateTime = Convert.ToDateTime(System.DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss"));

                //Persiting data in database
                using (var _context = _dBService.GetDbContext())
                {
                    // Uses one short-lived context per event, disposed once the row is saved.
                    _context.SocialDistanceEvents.Add(sdEvent);
                    _context.SaveChanges();
                }

                //Updating to UI
                UpdateUI(sdEvent, _cameraName);
            }), System.Windows.Threading.DispatcherPriority.Background, null);
        }

        protected override void SubscribeToAnalytics()
        {
            MQTTService.AnalyticsEventOccurred += MQTTService_AnalyticsEventOccurred;
            MQTTService.SubscribeToTopic("SOCIALDISTANCEMONITORING");

        }

        protected override void UnSubscribeToAnalytics()
        {
            MQTTService.AnalyticsEventOccurred -= MQTTService_AnalyticsEventOccurred;
            MQTTService.UnSubscribeFromTopic("SOCIALDISTANCEMONITORING");
        }

        public override void Dispose()
        {
            UnSubscribeToAnalytics();
        }
    }
}
