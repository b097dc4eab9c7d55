/*
 * Payload holding device and panel ids, a creation date, an EHCP_EVENT type, the original message
 * text and a sequence number under protobuf tags 10 to 15.
 */
using System;
using ProtoBuf;
using WeR.Infrastructure.Enums.AdlEventModel;


namespace ServiceBroker.Infrastructure.Interfaces.Payloads;

[ProtoContract]
public interface IPostponedServerMessagePayload : IServerMessagePayload
{
    [ProtoMember(10)]
    int DeviceId { get; set; }
    [ProtoMember(11)]
    int PanelId { get; set; }
    [ProtoMember(12)]
    DateTime CreateDate { get; set; }
    [ProtoMember(13)]
    EHCP_EVENT EventType { get; set; }
    [ProtoMember(14)]
    string OriginalMsg { get; set; }
    /// <summary>
    /// A long, so the sequence is not limited to the int range.
    /// </summary>
    [ProtoMember(15)]
    long Sequence { get; set; }


}
