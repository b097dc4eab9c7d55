/*
 * Wraps a shared publisher so that a caller can dispose its handle without disposing the
 * publisher. SetPublisher stores the publisher and reports the start of a use through the callback
 * with true, Dispose reports its end with false, and both Publish calls pass straight through.
 * SetPublisher has to come before any Publish, since the publisher field is null until then.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using ServiceBroker.Infrastructure.Dto;
using ServiceBroker.Infrastructure.Interfaces;

namespace ServiceBroker.Infrastructure.Paganini
{
    /// <summary>
    /// A caller's handle on a shared publisher; disposing it releases the use, not the publisher.
    /// </summary>
    public class PaganiniPublisherProxy : IPaganiniPublisherProxyManaged
    {
        private IPaganiniPublisher _publisher;
        private Action<IPaganiniPublisher, bool> _usageAction;

        public void SetPublisher(IPaganiniPublisher publisher, Action<IPaganiniPublisher, bool> usageAction)
        {
            _publisher = publisher;
            _usageAction = usageAction;
            _usageAction?.Invoke(publisher, true);
        }

        public Task<IEnumerable<MessagePublisherResponse>> Publish(IServerMessage message)
        {
            return _publisher.Publish(message);
        }

        public Task<IEnumerable<MessagePublisherResponse>> Publish(IServerMessage message, List<string> bindingKeys)
        {
            return _publisher.Publish(message, bindingKeys);
        }

        public void Dispose()
        {
            // Nothing guards repeat calls: each Dispose reports one more end of use to the
            // callback.
            _usageAction?.Invoke(_publisher, false);
        }
    }
}
