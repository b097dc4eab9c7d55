using System.Collections.Concurrent;
using ServiceBroker.Infrastructure.Interfaces.Payloads;

namespace LORRITOR.EventUploader.Common.Interfaces;

/// <summary>
/// A subscriber's filter; every filter of the subscriber must allow a message before it is formatted.
/// </summary>
public interface IFilter
{
    int SubscriberId { get; set; }
    bool AllowSend(IEupSubscriberManagerInternalServerMessagePayload message, ConcurrentDictionary<string, object> state);
}
