using System.Collections.Concurrent;

namespace LORRITOR.EventUploader.Common.Interfaces;

/// <summary>
/// A subscriber's transmitter; it returns false or throws a TransmitterException when the message did not go out.
/// </summary>
public interface ITransmitter<T>
{
    int SubscriberId { get; set; }
    bool IsHeartbeatTransmitter { get; set; }
    bool Transmit(T serializedMessage, ConcurrentDictionary<string, object> state);
}
