/*
 * Payload header: the message type, which the payload factory sets, plus an optional delay and a
 * retry count.
 */
using ServiceBroker.Infrastructure.Enums;
using ServiceBroker.Infrastructure.Interfaces;

namespace ServiceBroker.Infrastructure.Messages
{
    public class ServerMessagePayloadHeader : IServerMessagePayloadHeader
    {
        public ServerMessageTypes MessageType { get; set; }

        public int? DelayTime { get; set; }

        public int RetryCount { get; set; }
    }
}
