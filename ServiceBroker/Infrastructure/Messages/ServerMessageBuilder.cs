/*
 * Wraps a payload in a new ServerMessage, which gives it version 1.0 and a fresh id.
 */
using ServiceBroker.Infrastructure.Interfaces;

namespace ServiceBroker.Infrastructure.Messages
{
    public class ServerMessageBuilder : IServerMessageBuilder
    {
        public IServerMessage Build(IServerMessagePayload payloadData)
        {
            return new ServerMessage(payloadData);
        }
    }
}
