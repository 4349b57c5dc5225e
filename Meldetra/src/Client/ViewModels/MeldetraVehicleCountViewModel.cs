/*
 * Saves vehicle count analytics events and passes each one to the base UpdateUI. The constructor
 * subscribes to the VEHICLECOUNT topic, and Dispose detaches the handler and unsubscribes. A
 * message whose topic ends in lowercase "vehiclecount" is parsed on the dispatcher and matched to
 * a configured camera for its IP address. It then gets storage paths for its image and a
 * seconds-precision timestamp, and is inserted into VehicleCountEvents.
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
    public class MeldetraVehicleCountViewModel : MeldetraBaseViewModel
    {
        #region Constructor

        public MeldetraVehicleCountViewModel()
        {

            SubscribeToAnalytics();
        }

        #endregion Constructor

        #region Methods

        private void MQTTService_AnalyticsEventOccurred(string topic, string analyticsEvent, string edgeDeviceIp)
        {
            string analyticsType = topic.Split('/').LastOrDefault();
            // Messages for other analytics types, or with a non-lowercase final segment, are
            // ignored here.
            if (analyticsType != "VEHICLECOUNT".ToLower())
                return;

            // The camera name is the second segment of the topic, so "a/Cam1/vehiclecount" gives
            // "Cam1".
            var stSplit = topic.Split('/');
            string _cameraName = stSplit[1];

            // Work is queued at Background priority on the UI dispatcher, and each message becomes
            // a new database row.
            Application.Current.Dispatcher.BeginInvoke((Action)(() =>
            {
                Logger.Log("JSON Respose from Analytics Server: " + analyticsType, LogType.Information);
                VehicleCountEvent _objEvent = AnalyticsEventFactory.GetEventObject(analyticsType, analyticsEvent) as VehicleCountEvent;

                if (CameraSettings.AnalyticsCameras.Count > 0)
                {
                    if (CameraSettings.AnalyticsCameras.Any(c => c.Name.Equals(_cameraName)))
                    {
                        Camera _camera = CameraSettings.AnalyticsCameras.FirstOrDefault(c => c.Name.Equals(_cameraName));
                        _objEvent.IPAddress = _camera.IpAddress;
                    }
                }

                // The image data is replaced by relative and absolute storage paths, then cleared
                // so it is not written to the database.
                if (_objEvent.Image != null)
                {
                    _objEvent.RelativeImagePath = _storageService.GetRelativeFilePathForImage(_objEvent);
                    _objEvent.AbsoluteImagePath = System.IO.Path.Combine(_storageService.GetConfiguredStoragePath(), _objEvent.RelativeImagePath);
                    _objEvent.Image = string.Empty;
                }
                _objEvent.CameraName = _cameraName;
                // Formatting and parsing back drops the sub-second part of the current time.
                _objEvent.DateTime = Convert.ToDateTime(DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss"));
                using (MeldetraPluginContext db = _dBService.GetDbContext())
                {
                    db.VehicleCountEvents.Add(_objEvent);
                    db.SaveChanges();
                }

                UpdateUI(_objEvent, _cameraName);
            }), System.Windows.Threading.DispatcherPriority.Background);
        }

        protected override void SubscribeToAnalytics()
        {
            MQTTService.AnalyticsEventOccurred += MQTTService_AnalyticsEventOccurred;
            MQTTService.SubscribeToTopic("VEHICLECOUNT");
        }

        protected override void UnSubscribeToAnalytics()
        {
            MQTTService.AnalyticsEventOccurred -= MQTTService_AnalyticsEventOccurred;
            MQTTService.UnSubscribeFromTopic("VEHICLECOUNT");
        }

        public override void Dispose()
        {
            UnSubscribeToAnalytics();
        }

        #endregion Methods
    }
}
