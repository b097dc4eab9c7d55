/*
 * Declares storage of server messages with their binding keys against publisher managers. Set
 * takes a message, its keys and the managers. SetResponse takes the result one manager and queue
 * publisher gave for that message. GetFor returns the stored message and key pairs for the given
 * managers.
 */
using System;
using ServiceBroker.Infrastructure.Interfaces;
using ServiceBroker.Infrastructure.Dto;
using System.Collections.Generic;
using ServiceBroker.Infrastructure.Interfaces.Publisher;

namespace ServiceBroker.Infrastructure.Cache
{
    public interface IServiceBrokerPublisherPersistence
    {
        void Set(IServerMessage serverMessage, List<string> bindingKeys,
            IEnumerable<IPublisherManager> publisherManagers);

        void SetResponse(IServerMessage serverMessage, List<string> bindingKeys,
            string publisherManagerIdentifier, string queuePublisherIdentifier, MessagePublisherResponse response);

        IEnumerable<Tuple<IServerMessage, List<string>>> GetFor(IEnumerable<IPublisherManager> publisherManagers);
    }
}
