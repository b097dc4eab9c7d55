/*
 * Payload listing panel ids for a batch, with a batch Guid and a process job Guid under protobuf
 * tags 10 to 12.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;


namespace ServiceBroker.Infrastructure.Interfaces.Payloads
{
    [ProtoContract]
    public interface IPanelCommandManagerServerMessagePayload : IServerMessagePayload
    {
        [ProtoMember(10)]
        Guid BatchId { get; set; }

        /// <summary>
        /// Protobuf writes nothing for an empty list, so a receiver cannot tell it apart from a
        /// null one.
        /// </summary>
        [ProtoMember(11)]
        List<int> PanelIds { get; set; }

        [ProtoMember(12)]
        Guid ProcessJobId { get; set; }

    }
}
