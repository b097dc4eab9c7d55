using ServiceBroker.Infrastructure.Interfaces;

namespace ServiceBroker.Infrastructure.Messages
{
    /// <summary>
    /// Base of the payload classes: the header exists from construction, so the wire can fill it.
    /// </summary>
    public abstract class ServerMessagePayloadBase : IServerMessagePayload
    {
        public IServerMessagePayloadHeader Header { get; } = new ServerMessagePayloadHeader();
    }
}
