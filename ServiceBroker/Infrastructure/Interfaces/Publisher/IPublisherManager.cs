using RabbitMQ.Client;
using ServiceBroker.Infrastructure.Dto;
using ServiceBroker.Infrastructure.Interfaces.Managment;
using WeR.Infrastructure.Interfaces.ServiceBroker;

namespace ServiceBroker.Infrastructure.Interfaces.Publisher;

/// <summary>
/// Manages publishing of messages to exchanges
/// </summary>
public interface IPublisherManager : IServiceBrokerStop
{
    /// <summary>
    /// Init Manager
    /// </summary>
    void Init(IChannel channel, IExchangePubConfiguration exchangePubConfiguration, string hostName);

    /// <summary>
    /// Publish message
    /// </summary>
    /// <param name="message">Server message.</param>
    /// <param name="bindingKeys">Binding keys</param>
    Task<IEnumerable<MessagePublisherResponse>> Publish(IServerMessage message, List<string> bindingKeys);

    /// <summary>
    /// Identifier for this manager, paired with GetChildIdentifiers below.
    /// </summary>
    string GetIdentifier();

    /// <summary>
    /// Identifiers of the publishers this manager holds; Publish returns one response per
    /// publisher, hence the collection result.
    /// </summary>
    IEnumerable<string> GetChildIdentifiers();
}
