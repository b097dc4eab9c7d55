using System.Collections.Concurrent;
using ServiceBroker.Infrastructure.Interfaces.Payloads;

namespace LORRITOR.EventUploader.Common.Interfaces;

/// <summary>
/// A subscriber's formatter; a null result means there is nothing to send for the message.
/// </summary>
public interface IFormatter<T>
{
    int SubscriberId { get; set; }
    T Serialize(IEupSubscriberManagerInternalServerMessagePayload message, ConcurrentDictionary<string, object> state);
}
