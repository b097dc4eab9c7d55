/*
 * Message header carried in an IServerMessage under protobuf tags 1 to 5: version, Guid id,
 * optional delay, retry count and optional priority.
 */
using ProtoBuf;
using System;

namespace ServiceBroker.Infrastructure.Interfaces
{
    [ProtoContract]
    public interface IServerMessgeHeader
    {
        [ProtoMember(1)]
        Version Version { get; set; }

        [ProtoMember(2)]
        Guid Id { get; set; }

        #region Handlers

        /// <summary>
        /// DelayTime and RetryCount repeat fields of the same name in the payload header, under
        /// different tag numbers.
        /// </summary>
        [ProtoMember(3)]
        int? DelayTime { get; set; }

        [ProtoMember(4)]
        int RetryCount { get; set; }

        [ProtoMember(5)]
        int? Priority { get; set; }

        #endregion

    }
}
