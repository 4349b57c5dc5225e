// Stands in for MQTTnet 3's managed client (only the members Meldetra calls).
namespace MQTTnet
{
    /// <summary>
    /// A message as carried by a PUBLISH packet.
    /// </summary>
    public class MqttApplicationMessage
    {
        public string Topic { get; set; }

        public byte[] Payload { get; set; }
    }

    /// <summary>
    /// Passed to the received-message handler for each incoming PUBLISH.
    /// </summary>
    public class MqttApplicationMessageReceivedEventArgs
    {
        public MqttApplicationMessageReceivedEventArgs(string clientId, MqttApplicationMessage applicationMessage)
        {
            ClientId = clientId;
            ApplicationMessage = applicationMessage;
        }

        /// <summary>
        /// The id of the client that received the message.
        /// </summary>
        public string ClientId { get; }

        public MqttApplicationMessage ApplicationMessage { get; }
    }
}
