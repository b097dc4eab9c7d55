/*
 * Exposes only publishing and disposal of a publisher. Init, the connection events, IsCached and
 * Id are left out, so a holder of a proxy cannot reach them.
 */
using ServiceBroker.Infrastructure.Dto;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ServiceBroker.Infrastructure.Interfaces
{
    public interface IPaganiniPublisherProxy : IDisposable
    {
        Task<IEnumerable<MessagePublisherResponse>> Publish(IServerMessage message);

        Task<IEnumerable<MessagePublisherResponse>> Publish(IServerMessage message, List<string> bindingKeys);
    }
}
