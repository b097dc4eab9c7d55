/*
 * The base consumer contract: HandleMessage takes a payload and returns a MessageConsumerResponse,
 * and consumers are disposable.
 */
using ServiceBroker.Infrastructure.Dto;
using System;

namespace ServiceBroker.Infrastructure.Interfaces.Consumer
{
    public interface IServiceBrokerMessageConsumer : IDisposable
    {
        MessageConsumerResponse HandleMessage(IServerMessagePayload message);
    }
}
