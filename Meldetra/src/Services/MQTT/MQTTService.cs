/*
 * Keeps one managed MQTT client per configured edge device and relays their analytics events. At
 * construction each client connects, subscribes to meldetra/config and publishes a request on
 * meldetra/getconfig; each device's reply on the config topic records its cameras and the topics
 * of their analytics. SubscribeToTopic and UnSubscribeFromTopic add or drop recorded topics whose
 * last segment starts with an analytics type, and messages on those topics raise
 * AnalyticsEventOccurred with topic, JSON text and device IP. Config handling and subscription
 * changes run under a lock on _clientToCameraConfigurationMap, since messages arrive on the
 * clients' threads.
 */
using MQTTnet;
using Newtonsoft.Json;
using Meldetra.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using MQTTnet.Client.Options;
using MQTTnet.Extensions.ManagedClient;

namespace Meldetra.Services.MQTT
{
    /// <summary>
    /// A device's config reply; UserName, Password, IP and Port are filled from the matching
    /// EdgeDevice after deserialization, replacing anything the payload held.
    /// </summary>
    public class AnalyticsConfigurationFromMQTT
    {
        public string UserName { get; set; }
        public string Password { get; set; }
        public string IP { get; set; }
        public int Port { get; set; }

        [JsonProperty("cameraconfig")]
        public List<Cameraconfig> Cameraconfigs { get; set; }
    }

    public class MQTTService : IMQTTService
    {
        /// <summary>
        /// Topics are built as MainTopic/suffix: meldetra/config carries device replies and
        /// meldetra/getconfig carries the request for them.
        /// </summary>
        private const string MainTopic = "meldetra";
        private const string GetConfiguration = "getconfig";
        private const string Config = "config";
        private readonly List<EdgeDevice> _edgeDevices;
        /// <summary>
        /// Per client, the analytics topics learned from its config replies; its keys are also the
        /// set of known clients used to find the sender of a message.
        /// </summary>
        private readonly Dictionary<IManagedMqttClient, HashSet<string>> _clientToUniqueTopicMap;
        /// <summary>
        /// Per client, the device it connects to, which supplies the IP attached to events and the
        /// credentials copied into EdgeDevicesInfo.
        /// </summary>
        private readonly Dictionary<IManagedMqttClient, EdgeDevice> _clientToEdgeDeviceMap;
        /// <summary>
        /// The cameras of every device that has answered; a device's newer config message
        /// replaces that device's earlier cameras.
        /// </summary>
        private List<Cameraconfig> _cameraConfiguration;
        /// <summary>
        /// Per client, the cameras of its latest config reply; also the lock object for config and
        /// subscription changes.
        /// </summary>
        private readonly Dictionary<IManagedMqttClient, List<Cameraconfig>> _clientToCameraConfigurationMap;
        public List<Cameraconfig> PixCameraListFromEdgeDevices
        {
            get
            {
                return _cameraConfiguration;
            }
        }
        /// <summary>
        /// True once at least one client exists and at least one device has reported a camera; it
        /// does not wait for every device.
        /// </summary>
        public bool IsReady
        {
            get
            {
                return _clientToUniqueTopicMap.Count > 0 && _cameraConfiguration != null && _cameraConfiguration.Count > 0;
            }
        }

        /// <summary>
        /// Gets one entry per config reply received, so a device that answers twice appears twice.
        /// </summary>
        public List<AnalyticsConfigurationFromMQTT> EdgeDevicesInfo { get; private set; }

        /// <summary>
        /// Raised with the topic, the payload as UTF-8 text, and the IP address of the device that
        /// sent it.
        /// </summary>
        public event Action<string, string, string> AnalyticsEventOccurred;

        /// <summary>
        /// Connecting starts here, so a service built with devices begins talking to them at once;
        /// a null or empty list leaves it idle with IsReady false.
        /// </summary>
        public MQTTService(List<EdgeDevice> edgeDevices)
        {
            _edgeDevices = edgeDevices;
            _cameraConfiguration = new List<Cameraconfig>();
            _clientToUniqueTopicMap = new Dictionary<IManagedMqttClient, HashSet<string>>();
            _clientToEdgeDeviceMap = new Dictionary<IManagedMqttClient, EdgeDevice>();
            _clientToCameraConfigurationMap = new Dictionary<IManagedMqttClient, List<Cameraconfig>>();
            EdgeDevicesInfo = new List<AnalyticsConfigurationFromMQTT>();

            ConnectToAllEdgeDevices();
        }

        private void ConnectToAllEdgeDevices()
        {
            if (_edgeDevices == null || _edgeDevices.Count == 0)
            {
                return;
            }

            foreach (var device in _edgeDevices)
            {
                // A fresh GUID per device lets RecievedFromEdgeDevice tell clients apart by
                // args.ClientId.
                var clientId = Guid.NewGuid().ToString();
                var mqttClientOptions = new MqttClientOptionsBuilder()
                    .WithClientId(clientId)
                    .WithCredentials(device.Username, device.Password)
                    .WithTcpServer(device.IPAddress, device.Port)
                    .WithCleanSession(true)
                    .Build();

                // The managed client retries a dropped connection after 5 seconds.
                var managedMqttClientOptions = new ManagedMqttClientOptionsBuilder()
                .WithAutoReconnectDelay(TimeSpan.FromSeconds(5))
                .WithClientOptions(mqttClientOptions)
                .Build();

                var managedMqttClient = new MqttFactory().CreateManagedMqttClient();
                // Start, subscribe and publish return tasks that are not awaited, so the loop
                // moves on before any connection is made.
                managedMqttClient.StartAsync(managedMqttClientOptions);
                managedMqttClient.SubscribeAsync($"{MainTopic}/{Config}");
                // Every client shares this one handler, which finds the sending client by its id.
                managedMqttClient.UseApplicationMessageReceivedHandler(RecievedFromEdgeDevice);

                if (!_clientToUniqueTopicMap.ContainsKey(managedMqttClient))
                {
                    _clientToUniqueTopicMap.Add(managedMqttClient, new HashSet<string>());
                }

                if (!_clientToEdgeDeviceMap.ContainsKey(managedMqttClient))
                {
                    _clientToEdgeDeviceMap.Add(managedMqttClient, device);
                }
            }

            // Config requests go out only after all clients are in the map, one request per
            // client.
            PublishStartedListeningToCameraList();
        }

        private void PublishStartedListeningToCameraList()
        {
            foreach (var mqttClient in _clientToUniqueTopicMap.Keys)
            {
                mqttClient.PublishAsync($"{MainTopic}/{GetConfiguration}", "Send Configuration");
            }
        }

        private void RecievedFromEdgeDevice(MqttApplicationMessageReceivedEventArgs args)
        {
            // A message without a topic or payload is dropped.
            if (string.IsNullOrWhiteSpace(args.ApplicationMessage.Topic) || args.ApplicationMessage.Payload == null)
            {
                return;
            }

            // A message whose ClientId matches no known client is ignored.
            var mqttClient = _clientToUniqueTopicMap.Keys.FirstOrDefault(c => c.Options.ClientOptions.ClientId == args.ClientId);

            if (mqttClient == null)
            {
                return;
            }

            var topic = args.ApplicationMessage.Topic;
            var payLoad = args.ApplicationMessage.Payload;
            var configTopic = $@"{MainTopic}/{Config}";
            // A config reply updates that client's cameras and topics; any other topic is relayed
            // only if it is among the topics recorded for that client.
            if (topic == configTopic)
            {
                // Each device's client delivers on its own thread.
                lock (_clientToCameraConfigurationMap)
                {
                    AnalyticsCameraListRecieved(mqttClient, payLoad);
                }
                return;
            }

            if (_clientToUniqueTopicMap != null && _clientToUniqueTopicMap.ContainsKey(mqttClient) && _clientToUniqueTopicMap[mqttClient].Contains(topic) && _clientToEdgeDeviceMap.ContainsKey(mqttClient))
            {
                // Events carry the edge device's configured IP address, not the camera's.
                var ipToDisplay = _clientToEdgeDeviceMap[mqttClient].IPAddress;
                AnayticsEventRecieved(topic, payLoad, ipToDisplay);
            }
        }

        /// <summary>
        /// A second reply from device A listing c1 and c2 replaces A's entry in the map, and
        /// _cameraConfiguration becomes c1, c2 plus the other devices' cameras. Topics are only
        /// ever added, so topics from A's earlier reply stay in its set.
        /// </summary>
        private void AnalyticsCameraListRecieved(IManagedMqttClient mqttClient, byte[] payLoad)
        {
            var analyticsConfig = JsonConvert.DeserializeObject<AnalyticsConfigurationFromMQTT>(Encoding.UTF8.GetString(payLoad));
            if (_clientToEdgeDeviceMap.ContainsKey(mqttClient))
            {
                EdgeDevice edgeDevice = _clientToEdgeDeviceMap[mqttClient];
                analyticsConfig.UserName = edgeDevice.Username;
                analyticsConfig.Password = edgeDevice.Password;
                analyticsConfig.IP = edgeDevice.IPAddress;
                analyticsConfig.Port = edgeDevice.Port;
                EdgeDevicesInfo.Add(analyticsConfig);
            }
            _clientToCameraConfigurationMap[mqttClient] = analyticsConfig.Cameraconfigs ?? new List<Cameraconfig>();
            // Assigned as a new list rather than changed in place, so a list a caller took from
            // PixCameraListFromEdgeDevices earlier stays as it was.
            _cameraConfiguration = _clientToCameraConfigurationMap.Values.SelectMany(cameras => cameras).ToList();
            if (analyticsConfig.Cameraconfigs == null || analyticsConfig.Cameraconfigs.Count == 0)
            {
                return;
            }

            foreach (var camera in analyticsConfig.Cameraconfigs)
            {
                // A camera without analytics details adds no topic.
                foreach (var analyticsDetail in camera.AnalyticsDetails ?? new List<AnalyticsDetail>())
                {
                    // The HashSet keeps one copy of a topic shared by several cameras or replies.
                    _clientToUniqueTopicMap[mqttClient].Add(analyticsDetail.Topic);
                }
            }
        }

        private void AnayticsEventRecieved(string topic, byte[] payLoad, string edgeDeviceIP)
        {
            var jsonEvent = Encoding.UTF8.GetString(payLoad);
            if (AnalyticsEventOccurred != null && topic != null)
            {
                AnalyticsEventOccurred(topic, jsonEvent, edgeDeviceIP);
            }
        }
        /// <summary>
        /// Subscribes each client to its recorded topics whose last path segment starts with
        /// analyticsType, ignoring case: "lpr" matches a topic ending in /LPR and also one ending
        /// in /LPRX. Only topics already recorded are subscribed, so topics from a later config
        /// reply need another call.
        /// </summary>
        public void SubscribeToTopic(string analyticsType)
        {
            // Config replies add topics on the clients' own threads, under the same lock.
            lock (_clientToCameraConfigurationMap)
            {
                foreach (var dictElement in _clientToUniqueTopicMap)
                {
                    var topicsToSubscribe = _clientToUniqueTopicMap[dictElement.Key]?.Where(str => str.Split('/').LastOrDefault().StartsWith(analyticsType, StringComparison.OrdinalIgnoreCase));
                    if (topicsToSubscribe == null)
                    {
                        return;
                    }
                    foreach (var topic in topicsToSubscribe)
                    {
                        dictElement.Key.SubscribeAsync(topic);
                        dictElement.Key.UseApplicationMessageReceivedHandler(RecievedFromEdgeDevice);
                    }
                }
            }
        }

        /// <summary>
        /// Unsubscribes every client from each topic that SubscribeToTopic matches for
        /// analyticsType.
        /// </summary>
        public void UnSubscribeFromTopic(string analyticsType)
        {
            lock (_clientToCameraConfigurationMap)
            {
                foreach (var dictElement in _clientToUniqueTopicMap)
                {
                    var topicsToUnSubscribe = _clientToUniqueTopicMap[dictElement.Key]?.Where(str => str.Split('/').LastOrDefault().StartsWith(analyticsType, StringComparison.OrdinalIgnoreCase));
                    // A client with no topic set is skipped; the others are still unsubscribed.
                    if (topicsToUnSubscribe == null)
                    {
                        continue;
                    }

                    foreach (var topic in topicsToUnSubscribe)
                    {
                        dictElement.Key.UnsubscribeAsync(topic);
                    }
                }
            }
        }
    }
}
