using ProtoBuf;

namespace ServiceBroker.Infrastructure.Interfaces.Payloads
{
    /// <summary>
    /// A USM protocol message as the panel sent it.
    /// </summary>
    [ProtoContract]
    public interface IUsmProtocolByteServerMessagePayload : IByteServerMessagePayload
    {
    }
}
