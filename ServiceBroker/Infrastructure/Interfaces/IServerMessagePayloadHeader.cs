/*
 * Payload header written by protobuf: the message type under tag 1, an optional delay under tag 2
 * and a retry count under tag 3.
 */
using ProtoBuf;
using ServiceBroker.Infrastructure.Enums;

namespace ServiceBroker.Infrastructure.Interfaces
{
    [ProtoContract]
    public interface IServerMessagePayloadHeader
    {
        [ProtoMember(1)]
        ServerMessageTypes MessageType { get; set; }

        #region Handlers

        /// <summary>
        /// Nullable, so a header can carry no delay at all instead of a zero delay.
        /// </summary>
        [ProtoMember(2)]
        int? DelayTime { get; set; }
      
        [ProtoMember(3)]
        int RetryCount { get; set; }

        #endregion
    }
}
