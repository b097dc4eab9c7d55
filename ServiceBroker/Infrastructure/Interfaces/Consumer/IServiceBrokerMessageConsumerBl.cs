/*
 * A typed consumer that also exposes a ServiceBrokerMessageConverter for its payload type T.
 */
namespace ServiceBroker.Infrastructure.Interfaces.Consumer
{
    public interface IServiceBrokerMessageConsumerBl<T> : IServiceBrokerMessageConsumerBlMessageHandler<T> where T : class, IServerMessagePayload
    {
        ServiceBrokerMessageConverter<T> MessagePayloadConverter { get; }
    }
}
