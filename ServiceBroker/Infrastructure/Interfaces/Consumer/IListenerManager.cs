/*
 * Sets up listeners for an exchange subscription, either on a RabbitMQ channel it is given or on a
 * connection, and can be told to stop through the PrepareToStop and ForceStop pair.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using RabbitMQ.Client;
using WeR.Infrastructure.Interfaces.ServiceBroker;
using ServiceBroker.Infrastructure.Interfaces.Managment;

namespace ServiceBroker.Infrastructure.Interfaces.Consumer
{
    public interface IListenerManager : IServiceBrokerStop
    {
        void Init(IChannel channel, IExchangeSubConfiguration exchangeSubConfiguration);

        /// <summary>
        /// Unlike the channel overload, this one runs asynchronously and hands back a list of
        /// channels.
        /// </summary>
        Task<List<IChannel>> Init(IConnection connection, IExchangeSubConfiguration exchangeSubConfiguration);
    }
}
