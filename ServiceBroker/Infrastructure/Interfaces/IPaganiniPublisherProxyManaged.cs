/*
 * Lets an owner attach a publisher to a proxy together with a callback whose signature matches
 * PublisherUsageCounter.Set(publisher, inUse).
 */
using ServiceBroker.Infrastructure.Dto;
using System;

namespace ServiceBroker.Infrastructure.Interfaces
{
    public interface IPaganiniPublisherProxyManaged : IPaganiniPublisherProxy, IDisposable
    {
        void SetPublisher(IPaganiniPublisher publisher, Action<IPaganiniPublisher, bool> usageAction);
    }
}
