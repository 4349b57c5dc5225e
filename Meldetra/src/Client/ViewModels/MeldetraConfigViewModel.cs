using Meldetra.Client.PopupDialog;
using Meldetra.Commands;
using Meldetra.Logger;
using Meldetra.Models;
using Meldetra.Services.MQTT;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Windows.Input;

namespace Meldetra.Client.ViewModels
{
    /// <summary>
    /// View model for the config tab: picks the analytics types, lists and adds edge devices, and
    /// writes them to config.json. The changes take effect only after the app is relaunched.
    /// </summary>
    public class MeldetraConfigViewModel : MeldetraBaseViewModel
    {
        /// <summary>
        /// Every analytics type the plug-in knows, for the ListBox.
        /// </summary>
        public List<string> AllAnalyticsTypes { get; } = AnalyticsTypes.GetAllAnalyticsType();

        /// <summary>
        /// Starts as the configured types; the view then mirrors the ListBox selection into it.
        /// </summary>
        public ObservableCollection<string> SelectedAnalyticsTypeFromConfig { get; }

        /// <summary>
        /// The configured edge devices, each with the cameras it reported over MQTT.
        /// </summary>
        public ObservableCollection<EdgeDevice> EdgeDevices { get; }

        private EdgeDevice _selectedEdgeDevice;
        public EdgeDevice SelectedEdgeDevice
        {
            get { return _selectedEdgeDevice; }
            set
            {
                _selectedEdgeDevice = value;
                RaisePropertyChanged(nameof(SelectedEdgeDevice));
            }
        }

        #region New edge device fields

        private string _newDeviceIPAddress;
        public string NewDeviceIPAddress
        {
            get { return _newDeviceIPAddress; }
            set
            {
                _newDeviceIPAddress = value;
                RaisePropertyChanged(nameof(NewDeviceIPAddress));
            }
        }

        private int _newDevicePort;
        public int NewDevicePort
        {
            get { return _newDevicePort; }
            set
            {
                _newDevicePort = value;
                RaisePropertyChanged(nameof(NewDevicePort));
            }
        }

        private string _newDeviceUserName;
        public string NewDeviceUserName
        {
            get { return _newDeviceUserName; }
            set
            {
                _newDeviceUserName = value;
                RaisePropertyChanged(nameof(NewDeviceUserName));
            }
        }

        private string _newDevicePassword;
        public string NewDevicePassword
        {
            get { return _newDevicePassword; }
            set
            {
                _newDevicePassword = value;
                RaisePropertyChanged(nameof(NewDevicePassword));
            }
        }

        #endregion

        #region Commands

        public ICommand AddEdgeDeviceCommand { get; }

        /// <summary>
        /// Parameter: the EdgeDevice to show.
        /// </summary>
        public ICommand OpenEdgeDeviceDetailsCommand { get; }

        public ICommand SaveConfigCommand { get; }

        #endregion

        public MeldetraConfigViewModel()
        {
            Config config = MeldetraDefinition.Config;
            SelectedAnalyticsTypeFromConfig = new ObservableCollection<string>(config.AnalyticsType ?? new List<string>());

            // MQTTService lists only the devices that answered; a device that is down keeps an
            // empty camera list.
            List<AnalyticsConfigurationFromMQTT> edgeDevicesInfo = MQTTService?.EdgeDevicesInfo?.ToList() ?? new List<AnalyticsConfigurationFromMQTT>();
            EdgeDevices = new ObservableCollection<EdgeDevice>();
            foreach (EdgeDevice edgeDevice in config.EdgeDevices ?? new List<EdgeDevice>())
            {
                // A device that sent its config more than once is listed more than once; the
                // latest report wins.
                AnalyticsConfigurationFromMQTT deviceInfo = edgeDevicesInfo.LastOrDefault(info => info.IP == edgeDevice.IPAddress);
                edgeDevice.CameraList = deviceInfo?.Cameraconfigs?.Select(ToCameraList).ToList() ?? new List<CameraList>();
                EdgeDevices.Add(edgeDevice);
            }

            AddEdgeDeviceCommand = new RelayCommand(ExecuteAddEdgeDeviceCommand);
            OpenEdgeDeviceDetailsCommand = new RelayCommand(p => DialogService.OpenDialog((EdgeDevice)p), p => p is EdgeDevice);
            SaveConfigCommand = new RelayCommand(ExecuteSaveConfigCommand);
        }

        private static CameraList ToCameraList(Cameraconfig cameraconfig)
        {
            return new CameraList
            {
                CameraName = cameraconfig.Name,
                CameraIP = cameraconfig.IpAddress,
                Analytics = cameraconfig.AnalyticsDetails?.Select(detail => detail.Type).ToList() ?? new List<string>()
            };
        }

        /// <summary>
        /// Appends a device built from the new-device fields, then clears the fields.
        /// </summary>
        private void ExecuteAddEdgeDeviceCommand(object parameter)
        {
            EdgeDevices.Add(new EdgeDevice
            {
                IPAddress = NewDeviceIPAddress,
                Port = NewDevicePort,
                Username = NewDeviceUserName,
                Password = NewDevicePassword,
                CameraList = new List<CameraList>()
            });

            NewDeviceIPAddress = string.Empty;
            NewDevicePort = 0;
            NewDeviceUserName = string.Empty;
            NewDevicePassword = string.Empty;
        }

        /// <summary>
        /// Writes the selected types and the devices to config.json, keeping storage_path and
        /// max_events. The running plug-in keeps its current config until the app is relaunched.
        /// </summary>
        private void ExecuteSaveConfigCommand(object parameter)
        {
            try
            {
                Config config = new Config
                {
                    StoragePath = MeldetraDefinition.Config.StoragePath,
                    MaxEvents = MeldetraDefinition.Config.MaxEvents,
                    AnalyticsType = SelectedAnalyticsTypeFromConfig.ToList(),
                    EdgeDevices = EdgeDevices.ToList()
                };
                File.WriteAllText(MeldetraDefinition.ConfigFile, JsonConvert.SerializeObject(config, Formatting.Indented));
                Logger.Log("Config saved to " + MeldetraDefinition.ConfigFile, LogType.Information);
                System.Windows.MessageBox.Show("Configuration saved. Relaunch the app to apply it.", "Information");
            }
            catch (Exception ex)
            {
                Logger.Log("Failed to save the config " + ex.Message, LogType.Error, true);
            }
        }

        protected override void SubscribeToAnalytics()
        {
            //The config tab doesn't need to subscribe to analytics mqtt topic events
        }

        protected override void UnSubscribeToAnalytics()
        {
            //The config tab doesn't need to subscribe to analytics mqtt topic events
        }

        public override void Dispose()
        {
            //No need to dispose anything since there are no timers in this view
        }
    }
}
