/*
 * Publishes a serialized server message over one RabbitMQ channel opened with publisher
 * confirmations, once per routing key, and returns one response per key. InitAsync opens the
 * channel and declares the exchange's queues, so it has to run before any Publish. Publish
 * serializes the message once and sends it, key by key, either to the exchange or, for a delayed
 * message, straight to that key's wait queue with a per-message expiration. Every publish holds a
 * semaphore for the shared channel. Failures are logged and returned as an offline response
 * instead of thrown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using RabbitMQ.Client;
using ServiceBroker.Infrastructure.Dto;
using ServiceBroker.Infrastructure.Interfaces;
using WeR.Infrastructure.Interfaces.ServiceBroker;
using WeR.Infrastructure.Logging;
using WeR.Infrastructure.Logging.Entites;

namespace ServiceBroker.Infrastructure.Paganini
{
    /// <summary>
    /// Publishes to every queue of its service's exchange (or to the given binding keys), with
    /// publisher confirms, one response per queue. A message with a delay goes to the queue's wait
    /// queue with that time to live instead.
    /// </summary>
    public class PaganiniPublisher : PaganiniBase, IPaganiniPublisher
    {
        private static readonly Logger Logger = new(typeof(PaganiniPublisher), WeRLogicalUnit.ServiceBroker);
        /// <summary>
        /// One publish at a time on the single channel, so that concurrent callers' publishes and
        /// their confirms do not interleave.
        /// </summary>
        private readonly SemaphoreSlim _channelLock = new(1, 1);
        private IChannel _channel;

        public Guid Id { get; } = Guid.NewGuid();

        protected override async Task InitAsync()
        {
            IExchangePubConfiguration exchange = Exchange;
            // With confirmation tracking on, each awaited BasicPublishAsync completes only after
            // the broker answers, and a refused or unroutable mandatory message surfaces as an
            // exception, caught in PublishTo.
            _channel = await Connection.CreateChannelAsync(new CreateChannelOptions(publisherConfirmationsEnabled: true, publisherConfirmationTrackingEnabled: true));
            await DeclareAsync(_channel, exchange.Name, exchange.Queues);
        }

        public Task<IEnumerable<MessagePublisherResponse>> Publish(IServerMessage message)
        {
            return Publish(message, null);
        }

        public async Task<IEnumerable<MessagePublisherResponse>> Publish(IServerMessage message, List<string> bindingKeys)
        {
            IExchangePubConfiguration exchange = Exchange;
            var body = message.Serialize();
            var responses = new List<MessagePublisherResponse>();
            // A null bindingKeys means every queue of the exchange, with queue names used as
            // routing keys; an empty list publishes nothing and returns an empty result. Keys are
            // sent one after another, in order.
            foreach (var routingKey in bindingKeys ?? exchange.Queues.Select(o => o.Name).ToList())
            {
                responses.Add(await PublishTo(exchange.Name, routingKey, message, body));
            }

            return responses;
        }

        private async Task<MessagePublisherResponse> PublishTo(string exchangeName, string routingKey, IServerMessage message, byte[] body)
        {
            var properties = CreateProperties(message);
            // The expiration property is read by the broker as milliseconds, so a DelayTime of
            // 5000 lets the message wait five seconds in the wait queue; zero or less publishes at
            // once.
            var delayed = message.Header.DelayTime > 0;
            if (delayed)
            {
                properties.Expiration = message.Header.DelayTime.ToString();
            }

            await _channelLock.WaitAsync();
            try
            {
                if (delayed)
                {
                    // The empty exchange name is the default exchange, which routes by queue name,
                    // so a delayed message for key "q1" lands directly in "q1" plus
                    // WaitQueueSuffix.
                    await _channel.BasicPublishAsync(string.Empty, routingKey + WaitQueueSuffix, true, properties, body);
                    return MessagePublisherResponse.CreateDelayed();
                }

                await _channel.BasicPublishAsync(exchangeName, routingKey, true, properties, body);
                return MessagePublisherResponse.CreateOk();
            }
            catch (Exception ex)
            {
                Logger.Error(ex, nameof(Publish), exchangeName, routingKey);
                return MessagePublisherResponse.CreateOffline();
            }
            finally
            {
                // Released in finally so that a failed publish never leaves the channel locked for
                // later callers.
                _channelLock.Release();
            }
        }

        public override void Dispose()
        {
            // The channel is closed before base disposal runs.
            _channel?.Dispose();
            base.Dispose();
        }
    }
}
