/*
 * Update receives a consumer together with a string id, so an implementation can adjust that
 * consumer.
 */
using ServiceBroker.Infrastructure.Interfaces.Consumer;

namespace ServiceBroker.Infrastructure.Interfaces.Extentions
{
    public interface IServiceBrokerMessageConsumerBuildExtention
    {
        void Update(IServiceBrokerMessageConsumer consumer, string id);
    }
}
