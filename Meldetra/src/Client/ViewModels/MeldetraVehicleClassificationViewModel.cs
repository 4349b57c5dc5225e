/*
 * Stores vehicle classification analytics events and hands each one to the base UpdateUI. The
 * constructor subscribes to the VEHICLECLASSIFICATION topic, and Dispose removes that subscription
 * and the handler. A message is handled only when its last topic segment is lowercase
 * "vehicleclassification". It is parsed on the dispatcher, tagged with the matching camera's IP
 * address, given storage paths for its image, timestamped and added as a new
 * VehicleClassificationEvents row.
 */
using Meldetra.DAL;
using Meldetra.Logger;
using Meldetra.Models;
using Meldetra.Models.Events;
using Meldetra.Utilities;
using System;
using System.Linq;
using System.Windows;

namespace Meldetra.Client.ViewModels
{
    public class MeldetraVehicleClassificationViewModel : MeldetraBaseViewModel
    {
        #region Constructor

        public MeldetraVehicleClassificationViewModel()
        {

            SubscribeToAnalytics();
        }

        #endregion Constructor

        #region Methods

        private void MQTTService_AnalyticsEventOccurred(string topic, string analyticsEvent, string edgeDeviceIp)
        {
            string analyticsType = topic.Split('/').LastOrDefault();
            // The lowercase comparison means a topic ending in "VEHICLECLASSIFICATION" returns
            // here, while one ending in "vehicleclassification" is handled.
            if (analyticsType != "VEHICLECLASSIFICATION".ToLower())
                return;

            // The second topic segment is the camera name, read before the work is queued:
            // "a/Cam1/vehicleclassification" gives "Cam1".
            var stSplit = topic.Split('/');
            string _cameraName = stSplit[1];

            Application.Current.Dispatcher.BeginInvoke((Action)(() =>
            {
                Logger.Log("JSON Respose from Analytics Server: " + analyticsType, LogType.Information);
                VehicleClassificationEvent _objEvent = AnalyticsEventFactory.GetEventObject(analyticsType, analyticsEvent) as VehicleClassificationEvent;

                // IPAddress is set only when a configured camera's name equals the topic's camera
                // name exactly.
                if (CameraSettings.AnalyticsCameras.Count > 0)
                {
                    if (CameraSettings.AnalyticsCameras.Any(c => c.Name.Equals(_cameraName)))
                    {
                        Camera _camera = CameraSettings.AnalyticsCameras.FirstOrDefault(c => c.Name.Equals(_cameraName));
                        _objEvent.IPAddress = _camera.IpAddress;
                    }
                }

                // When an image is present, its relative path comes from the storage service and
                // is joined to the configured root, and the image string is emptied before saving.
                if (_objEvent.Image != null)
                {
                    _objEvent.RelativeImagePath = _storageService.GetRelativeFilePathForImage(_objEvent);
                    _objEvent.AbsoluteImagePath = System.IO.Path.Combine(_storageService.GetConfiguredStoragePath(), _objEvent.RelativeImagePath);
                    _objEvent.Image = string.Empty;
                }
                _objEvent.CameraName = _cameraName;
                // The current time is cut to whole seconds by a format-and-parse round trip.
                _objEvent.DateTime = Convert.ToDateTime(DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss"));
                using (MeldetraPluginContext db = _dBService.GetDbContext())
                {
                    db.VehicleClassificationEvents.Add(_objEvent);
                    db.SaveChanges();
                }

                // Each message is saved as a new row before the UI update, with no duplicate
                // check.
                UpdateUI(_objEvent, _cameraName);
            }), System.Windows.Threading.DispatcherPriority.Background);
        }

        protected override void SubscribeToAnalytics()
        {
            MQTTService.AnalyticsEventOccurred += MQTTService_AnalyticsEventOccurred;
            MQTTService.SubscribeToTopic("VEHICLECLASSIFICATION");
        }

        protected override void UnSubscribeToAnalytics()
        {
            MQTTService.AnalyticsEventOccurred -= MQTTService_AnalyticsEventOccurred;
            MQTTService.UnSubscribeFromTopic("VEHICLECLASSIFICATION");
        }

        public override void Dispose()
        {
            UnSubscribeToAnalytics();
        }

        #endregion Methods
    }
}
