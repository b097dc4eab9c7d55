/*
 * Payload naming one account by its AccountIdentifier string under protobuf tag 10.
 */
using ProtoBuf;

namespace ServiceBroker.Infrastructure.Interfaces.Payloads
{
    [ProtoContract]
    public interface IPushConfigFileGenerationServerMessagePayload : IServerMessagePayload
    {
        [ProtoMember(10)]
        string AccountIdentifier { get; set; }
        
    }
}
