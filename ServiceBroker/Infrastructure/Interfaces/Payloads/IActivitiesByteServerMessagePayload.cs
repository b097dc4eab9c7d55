using ProtoBuf;

namespace ServiceBroker.Infrastructure.Interfaces.Payloads
{
    /// <summary>
    /// An activity file (EHCA…) as the panel sent it.
    /// </summary>
    [ProtoContract]
    public interface IActivitiesByteServerMessagePayload : IByteServerMessagePayload
    {
    }
}
