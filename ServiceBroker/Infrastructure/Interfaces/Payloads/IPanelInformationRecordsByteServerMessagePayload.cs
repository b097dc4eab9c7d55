using ProtoBuf;

namespace ServiceBroker.Infrastructure.Interfaces.Payloads
{
    /// <summary>
    /// Panel information records as the panel sent them.
    /// </summary>
    [ProtoContract]
    public interface IPanelInformationRecordsByteServerMessagePayload : IByteServerMessagePayload
    {
    }
}
