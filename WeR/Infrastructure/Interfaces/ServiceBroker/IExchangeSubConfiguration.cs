/*
 * An exchange to subscribe to, given by name, with its queues; it has the same shape as the
 * publish configuration.
 */
using System.Collections.Generic;

namespace WeR.Infrastructure.Interfaces.ServiceBroker
{
    public interface IExchangeSubConfiguration
    {
        string Name { get; }

        IEnumerable<IQueueConfiguration> Queues { get; }
    }
}
