/*
 * Payload with an integer panel account, the communication module type and the raw command bytes
 * under protobuf tags 11 to 13.
 */
using ProtoBuf;
using WeR.Infrastructure.Enums;

namespace ServiceBroker.Infrastructure.Interfaces.Payloads
{
    [ProtoContract]
    public interface ICommandSendingToPanelMessagePayload : IServerMessagePayload
    {
        [ProtoMember(11)]
        int PanelAccount { get; set; }

        [ProtoMember(12)]
        PanelCommunicationModuleTypes CommunicationType { get; set; }

        [ProtoMember(13)]
        byte[] Command { get; set; }

    }
}
