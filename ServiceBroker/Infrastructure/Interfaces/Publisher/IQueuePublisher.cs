using RabbitMQ.Client;
using ServiceBroker.Infrastructure.Dto;
using ServiceBroker.Infrastructure.Interfaces.Managment;
using WeR.Infrastructure.Interfaces.ServiceBroker;

namespace ServiceBroker.Infrastructure.Interfaces.Publisher;

/// <summary>
/// Publish message to queue
/// </summary>
public interface IQueuePublisher : IQueueWorker, IServiceBrokerStop
{
    /// <summary>
    /// Init Publisher
    /// </summary>
    void Init(IChannel channel, IQueueConfiguration queueConfiguration, string exchangeName, string hostName);

    /// <summary>
    /// Publish message to queue
    /// </summary>
    /// <param name="message">message</param>
    Task<MessagePublisherResponse> Publish(IServerMessage message, List<string> bindingKeys);

    /// <summary>
    /// Get Identifier of this publisher
    /// </summary>
    string GetIdentifier();
}
