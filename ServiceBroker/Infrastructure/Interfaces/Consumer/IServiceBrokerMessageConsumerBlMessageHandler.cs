/*
 * Adds a HandleMessage overload for the concrete payload type T, next to the untyped one inherited
 * from IServiceBrokerMessageConsumer.
 */
using ServiceBroker.Infrastructure.Dto;

namespace ServiceBroker.Infrastructure.Interfaces.Consumer
{
    public interface IServiceBrokerMessageConsumerBlMessageHandler<T> : IServiceBrokerMessageConsumer where T : class, IServerMessagePayload
    {
        MessageConsumerResponse HandleMessage(T message);
    }
}
