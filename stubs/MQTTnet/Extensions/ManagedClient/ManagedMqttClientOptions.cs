// Stands in for MQTTnet 3's managed client (only the members Meldetra calls).
using System;
using MQTTnet.Client.Options;

namespace MQTTnet.Extensions.ManagedClient
{
    /// <summary>
    /// Options of a managed client: the broker connection and the wait between reconnects.
    /// </summary>
    public class ManagedMqttClientOptions
    {
        public MqttClientOptions ClientOptions { get; set; }

        public TimeSpan AutoReconnectDelay { get; set; } = TimeSpan.FromSeconds(5);
    }

    /// <summary>
    /// Fluent builder for ManagedMqttClientOptions.
    /// </summary>
    public class ManagedMqttClientOptionsBuilder
    {
        private readonly ManagedMqttClientOptions _options = new ManagedMqttClientOptions();

        public ManagedMqttClientOptionsBuilder WithAutoReconnectDelay(TimeSpan delay)
        {
            _options.AutoReconnectDelay = delay;
            return this;
        }

        public ManagedMqttClientOptionsBuilder WithClientOptions(MqttClientOptions clientOptions)
        {
            _options.ClientOptions = clientOptions;
            return this;
        }

        public ManagedMqttClientOptions Build()
        {
            return _options;
        }
    }
}
