/*
 * Heartbeat payload with a DateTime TimeStamp and an InstanceId string under protobuf tags 11 and
 * 12.
 */
using System;
using ProtoBuf;

namespace ServiceBroker.Infrastructure.Interfaces.Payloads
{
    [ProtoContract]
    public interface IHeartBeatServerMessagePayload : IServerMessagePayload
    {
        [ProtoMember(11)]
        DateTime TimeStamp { get; set; }

        [ProtoMember(12)]
        string InstanceId { get; set; }


    }
}
