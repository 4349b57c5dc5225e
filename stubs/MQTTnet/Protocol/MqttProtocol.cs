// Stands in for MQTTnet 3's managed client (only the members Meldetra calls).
namespace MQTTnet.Protocol
{
    /// <summary>
    /// MQTT quality of service levels. This client only uses AtMostOnce.
    /// </summary>
    public enum MqttQualityOfServiceLevel : byte
    {
        AtMostOnce = 0,
        AtLeastOnce = 1,
        ExactlyOnce = 2
    }

    /// <summary>
    /// MQTT 3.1.1 control packet types, the high four bits of a packet's first byte.
    /// </summary>
    public enum MqttControlPacketType : byte
    {
        Connect = 1,
        ConnAck = 2,
        Publish = 3,
        PubAck = 4,
        PubRec = 5,
        PubRel = 6,
        PubComp = 7,
        Subscribe = 8,
        SubAck = 9,
        Unsubscribe = 10,
        UnsubAck = 11,
        PingReq = 12,
        PingResp = 13,
        Disconnect = 14
    }
}
