/*
 * Byte payload that also names the ProtocolType of its Data, using tag 20 above the base's tag 10.
 */
using ProtoBuf;
using WeR.Infrastructure.Entites;

namespace ServiceBroker.Infrastructure.Interfaces.Payloads
{
    [ProtoContract]
    public interface IProtocolByteServerMessagePayload : IByteServerMessagePayload
    {
        [ProtoMember(20)]
        ProtocolType Protocol { get; set; }
    }
}
