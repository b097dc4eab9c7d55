/*
 * Registers the service broker's implementations against their interfaces with the IoC manager:
 * the Paganini publisher and consumer, the publisher proxy, the server message builder, and the
 * factories for message payloads and client-update payloads.
 */
using LORRITOR.Zeus.Core.Model.Ioc;
using ServiceBroker.Infrastructure.Interfaces;
using ServiceBroker.Infrastructure.Interfaces.Payloads.ClientUpdates;
using ServiceBroker.Infrastructure.Messages;
using ServiceBroker.Infrastructure.Paganini;

namespace ServiceBroker.Infrastructure
{
    /// <summary>
    /// The service broker's registrations; ServiceBrokerCache keeps the publishers and consumers it resolves.
    /// </summary>
    public class ServiceBrokerContainerFactory : IContainerFactory
    {
        public void Register(IIocManager iocManager)
        {
            iocManager.RegisterType<IPaganiniPublisher, PaganiniPublisher>();
            iocManager.RegisterType<IPaganiniConsumer, PaganiniConsumer>();
            // A proxy resolved here has no publisher until SetPublisher is called on it.
            iocManager.RegisterType<IPaganiniPublisherProxyManaged, PaganiniPublisherProxy>();
            iocManager.RegisterType<IServerMessageBuilder, ServerMessageBuilder>();
            iocManager.RegisterType<IServerMessagePayloadFactory, ServerMessagePayloadFactory>();
            iocManager.RegisterType<IClientUpdatesServerMessagePayloadFactory, ClientUpdatesServerMessagePayloadFactory>();
        }
    }
}
