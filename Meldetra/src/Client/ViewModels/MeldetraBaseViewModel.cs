using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using Meldetra.Factory;
using Meldetra.Logger;
using Meldetra.Models;
using Meldetra.Models.Events;
using Meldetra.Services;
using Meldetra.Services.MQTT;

namespace Meldetra.Client.ViewModels
{
    /// <summary>
    /// Base of the tab view models. The views create their view models in XAML, so the services
    /// come from the one MeldetraDefinition that the host created and initialised.
    /// </summary>
    public abstract class MeldetraBaseViewModel : INotifyPropertyChanged, IDisposable
    {
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raised with the camera name and the new event so the view can bookmark it on the video.
        /// </summary>
        public event Action<string, object> BookMarkEvent;

        protected ILogger Logger { get; }
        protected IMQTTService MQTTService { get; }
        public CameraSettings CameraSettings { get; }
        protected AnalyticsEventFactory AnalyticsEventFactory { get; }
        protected MeldetraDefinition MeldetraDefinition { get; }
        protected DBService _dBService;
        protected StorageService _storageService;
        protected int MaxEvents { get; }

        /// <summary>
        /// The newest events first, at most MaxEvents of them.
        /// </summary>
        public ObservableCollection<BaseEvent> RecentEvents { get; } = new ObservableCollection<BaseEvent>();

        protected MeldetraBaseViewModel()
        {
            MeldetraDefinition = MeldetraDefinition.Instance;
            Logger = LogManager.GetLogger(LoggerType.File);
            MQTTService = MeldetraDefinition.MQTTService;
            CameraSettings = MeldetraDefinition.CameraSettings;
            AnalyticsEventFactory = new AnalyticsEventFactory();
            _dBService = new DBService();
            // Without a readable config.json only the config tab opens, and it stores no images.
            if (MeldetraDefinition.Config.StoragePath != null)
            {
                _storageService = new StorageService(AnalyticsEventFactory, MeldetraDefinition.Config.StoragePath);
            }
            MaxEvents = MeldetraDefinition.Config.MaxEvents;
        }

        protected void RaisePropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Puts a saved event at the top of RecentEvents, dropping the oldest at MaxEvents, then
        /// raises BookMarkEvent.
        /// </summary>
        protected void UpdateUI(BaseEvent newEvent, string cameraName)
        {
            try
            {
                if (RecentEvents.Count == MaxEvents)
                {
                    RecentEvents.RemoveAt(MaxEvents - 1);
                }

                RecentEvents.Insert(0, newEvent);

                BookMarkEvent?.Invoke(cameraName, newEvent);
            }
            catch (Exception ex)
            {
                Logger.Log("Failed to update UI " + ex.Message, LogType.Error, true);
            }
        }

        protected abstract void SubscribeToAnalytics();

        protected abstract void UnSubscribeToAnalytics();

        public abstract void Dispose();
    }
}
