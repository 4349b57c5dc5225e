// Stands in for MQTTnet 3's managed client (only the members Meldetra calls).
using MQTTnet.Extensions.ManagedClient;

namespace MQTTnet
{
    /// <summary>
    /// Creates MQTT clients.
    /// </summary>
    public class MqttFactory
    {
        /// <summary>
        /// Returns a new managed client; it does nothing until StartAsync is called.
        /// </summary>
        public IManagedMqttClient CreateManagedMqttClient()
        {
            return new ManagedMqttClient();
        }
    }
}
