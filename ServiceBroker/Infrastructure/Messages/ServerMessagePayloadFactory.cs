using System;
using ServiceBroker.Infrastructure.Interfaces;

namespace ServiceBroker.Infrastructure.Messages
{
    /// <summary>
    /// Creates the payload class of a payload interface, with its message type set in the header.
    /// </summary>
    public class ServerMessagePayloadFactory : IServerMessagePayloadFactory
    {
        public T Build<T>() where T : IServerMessagePayload
        {
            var payloadType = ServerMessagePayloadTypes.Get(typeof(T));
            var payload = (T)Activator.CreateInstance(payloadType.PayloadClass);
            payload.Header.MessageType = payloadType.MessageType;
            return payload;
        }
    }
}
