using ProtoBuf;

namespace ServiceBroker.Infrastructure.Interfaces.Payloads
{
    /// <summary>
    /// An alert message (EHCP…) as the panel sent it.
    /// </summary>
    [ProtoContract]
    public interface IAlertByteServerMessagePayload : IByteServerMessagePayload
    {
    }
}
