// Stands in for the Smart Client's VideoOS.Platform SDK (host stand-in, no video, no management server).
namespace VideoOS.Platform.Messaging
{
    /// <summary>
    /// A message to the host, named by its id.
    /// </summary>
    public class Message
    {
        public Message(string messageId)
        {
            MessageId = messageId;
        }

        public string MessageId { get; }
    }
}
