/*
 * Receives speed violation events from the MQTT service, stores each one in the database and
 * passes it to the base view model's UpdateUI. The handler and the "SVD" topic are added in the
 * constructor and removed in Dispose, so Dispose has to run for the handler to be detached from
 * MQTTService.
 */
using Meldetra.Models;
using System.IO;
using System.Linq;
using Meldetra.Logger;
using Meldetra.Models.Events;
using System;

namespace Meldetra.Client.ViewModels
{
    public class MeldetraSpeedViolationViewModel : MeldetraBaseViewModel
    {
        public MeldetraSpeedViolationViewModel()
        {
            SubscribeToAnalytics();
        }

        /// <summary>
        /// The handler is shared with other subscribers, so only topics whose last segment is "svd"
        /// in lowercase pass; the second segment is the camera name, e.g. "x/Road/svd" gives
        /// "Road".
        /// </summary>
        private void MQTTService_AnalyticsEventOccurred(string topic, string analyticsEvent, string edgeDeviceIp)
        {
            string analyticsType = topic.Split('/').LastOrDefault();

            if (analyticsType != "SVD".ToLower()) { return; }

            string[] strings = topic.Split('/');
            var _cameraName = strings[1];

            // Queued on the WPF dispatcher at background priority; the parse, the database write
            // and the UI update run later on the UI thread.
            System.Windows.Application.Current.Dispatcher.BeginInvoke(new System.Action(() =>
            {
                Logger.Log($"JSON Respose from Analytics Server: {analyticsType}", LogType.Information);

                //Converting analytics response event json string to appropriate objet
                var svdEvent = AnalyticsEventFactory.GetEventObject(analyticsType, analyticsEvent) as SpeedViolationEvent;

                //Checking for analytics camera configuration
                if (CameraSettings.AnalyticsCameras.Count > 0 && CameraSettings.AnalyticsCameras.Any(c => c.Name.Equals(_cameraName)))
                {
                    var analyticsCamera = CameraSettings.AnalyticsCameras.FirstOrDefault(c => c.Name.Equals(_cameraName));
                    // Copied only from a configured analytics camera whose name matches exactly;
                    // otherwise IPAddress keeps whatever the parsed event held.
                    svdEvent.IPAddress = analyticsCamera.IpAddress;
                }

                if (svdEvent.Image != null)
                {
                    #region Saving Image locally
                    svdEvent.RelativeImagePath = _storageService.GetRelativeFilePathForImage(svdEvent);
                    svdEvent.AbsoluteImagePath = Path.Combine(_storageService.GetConfiguredStoragePath(), svdEvent.RelativeImagePath);
                    // Cleared once the relative and absolute paths are set, so the stored row
                    // carries the paths and not the Image string.
                    svdEvent.Image = string.Empty;
                    #endregion
                }

                //Updating analytics recieved timestamp,camera name
                svdEvent.CameraName = _cameraName;
                // Local receive time, truncated to whole seconds by the format-and-parse round
                // trip.
                svdEvent.DateTime = Convert.ToDateTime($"{System.DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss")}");

                //Persiting data in database
                using (var _context = _dBService.GetDbContext())
                {
                    // Uses a fresh context per event, disposed right after SaveChanges.
                    _context.SpeedViolationEvents.Add(svdEvent);
                    _context.SaveChanges();
                }

                //Updating to UI
                UpdateUI(svdEvent, _cameraName);
            }), System.Windows.Threading.DispatcherPriority.Background, null);
        }

        protected override void SubscribeToAnalytics()
        {
            MQTTService.AnalyticsEventOccurred += MQTTService_AnalyticsEventOccurred;
            MQTTService.SubscribeToTopic("SVD");
        }

        protected override void UnSubscribeToAnalytics()
        {
            MQTTService.AnalyticsEventOccurred -= MQTTService_AnalyticsEventOccurred;
            MQTTService.UnSubscribeFromTopic("SVD");
        }

        public override void Dispose()
        {
            UnSubscribeToAnalytics();
        }

    }
}
