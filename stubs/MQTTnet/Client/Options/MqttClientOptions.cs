// Stands in for MQTTnet 3's managed client (only the members Meldetra calls).
namespace MQTTnet.Client.Options
{
    /// <summary>
    /// How to reach and log in to one broker.
    /// </summary>
    public class MqttClientOptions
    {
        public string ClientId { get; set; }

        public string UserName { get; set; }

        public string Password { get; set; }

        public string Server { get; set; }

        /// <summary>
        /// Null means the MQTT default port, 1883.
        /// </summary>
        public int? Port { get; set; }

        public bool CleanSession { get; set; } = true;
    }

    /// <summary>
    /// Fluent builder for MqttClientOptions.
    /// </summary>
    public class MqttClientOptionsBuilder
    {
        private readonly MqttClientOptions _options = new MqttClientOptions();

        public MqttClientOptionsBuilder WithClientId(string clientId)
        {
            _options.ClientId = clientId;
            return this;
        }

        /// <summary>
        /// A null or empty user name or password is left out of CONNECT.
        /// </summary>
        public MqttClientOptionsBuilder WithCredentials(string userName, string password = null)
        {
            _options.UserName = userName;
            _options.Password = password;
            return this;
        }

        public MqttClientOptionsBuilder WithTcpServer(string server, int? port = null)
        {
            _options.Server = server;
            _options.Port = port;
            return this;
        }

        public MqttClientOptionsBuilder WithCleanSession(bool cleanSession = true)
        {
            _options.CleanSession = cleanSession;
            return this;
        }

        public MqttClientOptions Build()
        {
            return _options;
        }
    }
}
