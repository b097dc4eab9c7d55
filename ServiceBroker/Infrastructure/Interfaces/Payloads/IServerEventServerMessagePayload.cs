/*
 * Server event payload: only the SerialzedServerEvent string under tag 11 is written, while the
 * IServerEvent object is ProtoIgnore and has to be rebuilt by the receiver.
 */
using ProtoBuf;
using WeR.Infrastructure.Interfaces.ServerEvent;

namespace ServiceBroker.Infrastructure.Interfaces.Payloads
{
    [ProtoContract]
    public interface IServerEventServerMessagePayload : IServerMessagePayload
    {
        [ProtoMember(11)]
        string SerialzedServerEvent { get; set; }

        [ProtoIgnore]
        IServerEvent ServerEvent { get; set; }

    }
}
