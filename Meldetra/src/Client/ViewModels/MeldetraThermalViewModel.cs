/*
 * Stores thermal analytics events and passes each one to the base UpdateUI. The constructor
 * subscribes the handler to the THERMAL topic, and Dispose undoes both the handler and the
 * subscription. Each message whose topic ends in lowercase "thermal" is parsed on the dispatcher
 * and given the configured camera's IP address when the name matches. It then has its image path
 * recorded, is stamped with the current time, and is saved as a new ThermalEvents row.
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
    public class MeldetraThermalViewModel : MeldetraBaseViewModel
    {
        #region Constructor

        public MeldetraThermalViewModel()
        {

            SubscribeToAnalytics();
        }

        #endregion Constructor

        #region Methods

        private void MQTTService_AnalyticsEventOccurred(string topic, string analyticsEvent, string edgeDeviceIp)
        {
            string analyticsType = topic.Split('/').LastOrDefault();
            // Only an exact lowercase "thermal" as the last topic segment is handled; other types
            // on the shared event return here.
            if (analyticsType != "THERMAL".ToLower())
                return;

            // The camera name is read before dispatch, from the second topic segment, so
            // "a/Cam1/thermal" gives "Cam1".
            var stSplit = topic.Split('/');
            string _cameraName = stSplit[1];

            // Queued at Background priority on the UI dispatcher; there is no duplicate check, so
            // every message adds a row.
            Application.Current.Dispatcher.BeginInvoke((Action)(() =>
            {
                Logger.Log("JSON Respose from Analytics Server: " + analyticsType, LogType.Information);
                ThermalEvent _objThermalEvent = AnalyticsEventFactory.GetEventObject(analyticsType, analyticsEvent) as ThermalEvent;

                if (CameraSettings.AnalyticsCameras.Count > 0)
                {
                    if (CameraSettings.AnalyticsCameras.Any(c => c.Name.Equals(_cameraName)))
                    {
                        Camera _camera = CameraSettings.AnalyticsCameras.FirstOrDefault(c => c.Name.Equals(_cameraName));
                        _objThermalEvent.IPAddress = _camera.IpAddress;
                    }
                }

                // The storage service supplies the relative path, which is joined to the
                // configured storage root; the image data is then cleared so only paths reach the
                // database.
                if (_objThermalEvent.Image != null)
                {
                    _objThermalEvent.RelativeImagePath = _storageService.GetRelativeFilePathForImage(_objThermalEvent);
                    _objThermalEvent.AbsoluteImagePath = System.IO.Path.Combine(_storageService.GetConfiguredStoragePath(), _objThermalEvent.RelativeImagePath);
                    _objThermalEvent.Image = string.Empty;
                }
                _objThermalEvent.CameraName = _cameraName;
                // Formatting and reparsing truncates the timestamp to whole seconds.
                _objThermalEvent.DateTime = Convert.ToDateTime(DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss"));
                using (MeldetraPluginContext db = _dBService.GetDbContext())
                {
                    db.ThermalEvents.Add(_objThermalEvent);
                    db.SaveChanges();
                }

                UpdateUI(_objThermalEvent, _cameraName);
            }), System.Windows.Threading.DispatcherPriority.Background);
        }

        protected override void SubscribeToAnalytics()
        {
            MQTTService.AnalyticsEventOccurred += MQTTService_AnalyticsEventOccurred;
            MQTTService.SubscribeToTopic("THERMAL");
        }

        protected override void UnSubscribeToAnalytics()
        {
            MQTTService.AnalyticsEventOccurred -= MQTTService_AnalyticsEventOccurred;
            MQTTService.UnSubscribeFromTopic("THERMAL");
        }

        public override void Dispose()
        {
            UnSubscribeToAnalytics();
        }

        #endregion Methods
    }
}
