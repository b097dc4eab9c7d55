using ProtoBuf;

namespace ServiceBroker.Infrastructure.Interfaces.Payloads
{
    [ProtoContract]
    public interface IKafkaMessageServerMessagePayload : IServerMessagePayload
    {
        /// <summary>
        /// Not a protobuf member, so this value is not written by protobuf.
        /// </summary>
        string OriginalMessage { get; set; }
    }
}
