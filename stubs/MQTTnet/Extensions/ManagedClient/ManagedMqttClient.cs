// Stands in for MQTTnet 3's managed client (only the members Meldetra calls).
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using MQTTnet.Client;

namespace MQTTnet.Extensions.ManagedClient
{
    /// <summary>
    /// An MQTT client that keeps itself connected. Requests made while it is offline are queued
    /// and sent once it is connected, and subscriptions are renewed after every reconnect.
    /// </summary>
    public interface IManagedMqttClient
    {
        /// <summary>
        /// The options given to StartAsync; null before that.
        /// </summary>
        ManagedMqttClientOptions Options { get; }

        /// <summary>
        /// Starts connecting in the background and returns at once.
        /// </summary>
        Task StartAsync(ManagedMqttClientOptions options);

        /// <summary>
        /// Remembers the topic filter and subscribes at QoS 0, now or once connected.
        /// </summary>
        Task SubscribeAsync(string topic);

        /// <summary>
        /// Forgets the topic filter and unsubscribes, now or once connected.
        /// </summary>
        Task UnsubscribeAsync(string topic);

        /// <summary>
        /// Publishes the UTF-8 payload at QoS 0, now or once connected.
        /// </summary>
        Task PublishAsync(string topic, string payload);

        /// <summary>
        /// Sets the handler for incoming messages, replacing any earlier one. It runs on the
        /// connection's reader thread.
        /// </summary>
        void UseApplicationMessageReceivedHandler(Action<MqttApplicationMessageReceivedEventArgs> handler);
    }

    /// <summary>
    /// IManagedMqttClient over MqttTcpClient, with one background thread that connects, sends
    /// keep-alive pings and reconnects after the reconnect delay.
    /// </summary>
    public sealed class ManagedMqttClient : IManagedMqttClient
    {
        private const ushort KeepAliveSeconds = 60;
        private static readonly TimeSpan PingInterval = TimeSpan.FromSeconds(15);
        private static readonly TimeSpan CommunicationTimeout = TimeSpan.FromSeconds(10);

        private readonly object _lock = new object();
        /// <summary>
        /// Subscribed topic filters, in the order they were first subscribed.
        /// </summary>
        private readonly List<string> _topics = new List<string>();
        /// <summary>
        /// Publishes and unsubscribes made while offline, in order. An unsubscribe has a null
        /// payload.
        /// </summary>
        private readonly List<KeyValuePair<string, byte[]>> _pending = new List<KeyValuePair<string, byte[]>>();
        private MqttTcpClient _connection;
        private volatile Action<MqttApplicationMessageReceivedEventArgs> _handler;

        public ManagedMqttClientOptions Options { get; private set; }

        public Task StartAsync(ManagedMqttClientOptions options)
        {
            if (options?.ClientOptions == null)
            {
                throw new ArgumentNullException(nameof(options));
            }
            lock (_lock)
            {
                if (Options != null)
                {
                    throw new InvalidOperationException("The managed MQTT client is already started.");
                }
                Options = options;
            }
            new Thread(MaintainConnection) { IsBackground = true, Name = "MQTT " + options.ClientOptions.ClientId }.Start();
            return Task.CompletedTask;
        }

        public Task SubscribeAsync(string topic)
        {
            lock (_lock)
            {
                if (!_topics.Contains(topic))
                {
                    _topics.Add(topic);
                }
                _connection?.Subscribe(new[] { topic });
            }
            return Task.CompletedTask;
        }

        public Task UnsubscribeAsync(string topic)
        {
            lock (_lock)
            {
                _topics.Remove(topic);
                if (_connection == null || !_connection.Unsubscribe(topic))
                {
                    _pending.Add(new KeyValuePair<string, byte[]>(topic, null));
                }
            }
            return Task.CompletedTask;
        }

        public Task PublishAsync(string topic, string payload)
        {
            var bytes = Encoding.UTF8.GetBytes(payload ?? string.Empty);
            lock (_lock)
            {
                if (_connection == null || !_connection.Publish(topic, bytes))
                {
                    _pending.Add(new KeyValuePair<string, byte[]>(topic, bytes));
                }
            }
            return Task.CompletedTask;
        }

        public void UseApplicationMessageReceivedHandler(Action<MqttApplicationMessageReceivedEventArgs> handler)
        {
            _handler = handler;
        }

        private void MaintainConnection()
        {
            var clientOptions = Options.ClientOptions;
            while (true)
            {
                var connection = new MqttTcpClient();
                var lost = new ManualResetEvent(false);
                connection.MessageReceived += OnMessageReceived;
                connection.Disconnected += () => lost.Set();
                try
                {
                    connection.Connect(clientOptions.Server, clientOptions.Port ?? 1883, clientOptions.ClientId,
                        clientOptions.UserName, clientOptions.Password, clientOptions.CleanSession,
                        KeepAliveSeconds, CommunicationTimeout);
                    lock (_lock)
                    {
                        // Subscriptions go first so that replies to queued publishes are not missed.
                        if (_topics.Count > 0)
                        {
                            connection.Subscribe(_topics);
                        }
                        int sent = 0;
                        while (sent < _pending.Count && SendPending(connection, _pending[sent]))
                        {
                            sent++;
                        }
                        _pending.RemoveRange(0, sent);
                        _connection = connection;
                    }

                    while (!lost.WaitOne(PingInterval))
                    {
                        if (DateTime.UtcNow - connection.LastReceivedUtc > TimeSpan.FromSeconds(KeepAliveSeconds))
                        {
                            Trace.WriteLine("MQTT: no answer from the broker, reconnecting.");
                            break;
                        }
                        connection.Ping();
                    }
                }
                catch (Exception ex)
                {
                    Trace.WriteLine("MQTT: connecting failed: " + ex.GetBaseException().Message);
                }
                finally
                {
                    lock (_lock)
                    {
                        if (_connection == connection)
                        {
                            _connection = null;
                        }
                    }
                    // The event is not disposed: the reader thread may still be setting it.
                    connection.Close();
                }
                Thread.Sleep(Options.AutoReconnectDelay);
            }
        }

        /// <summary>
        /// A queued unsubscribe is skipped if the topic has been subscribed again since.
        /// </summary>
        private bool SendPending(MqttTcpClient connection, KeyValuePair<string, byte[]> request)
        {
            if (request.Value != null)
            {
                return connection.Publish(request.Key, request.Value);
            }
            return _topics.Contains(request.Key) || connection.Unsubscribe(request.Key);
        }

        private void OnMessageReceived(string topic, byte[] payload)
        {
            var handler = _handler;
            if (handler == null)
            {
                return;
            }
            try
            {
                var message = new MqttApplicationMessage { Topic = topic, Payload = payload };
                handler(new MqttApplicationMessageReceivedEventArgs(Options.ClientOptions.ClientId, message));
            }
            catch (Exception ex)
            {
                Trace.WriteLine("MQTT: the message handler failed: " + ex.Message);
            }
        }
    }
}
