/*
 * Adds to the base broker contract a Guid identity, which PublisherUsageCounter keys its counts
 * by, and asynchronous publishing with or without explicit binding keys.
 */
using ServiceBroker.Infrastructure.Dto;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ServiceBroker.Infrastructure.Interfaces
{
    public interface IPaganiniPublisher : IPaganini, IDisposable
    {
        Guid Id { get; }

        Task<IEnumerable<MessagePublisherResponse>> Publish(IServerMessage message);

        Task<IEnumerable<MessagePublisherResponse>> Publish(IServerMessage message, List<string> bindingKeys);
    }
}
