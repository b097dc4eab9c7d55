/*
 * InitAsync gives each consumed queue its own channel, declares the exchange's whole topology on
 * it, sets the queue's prefetch limit and starts consuming with manual acknowledgement. Each
 * delivery is decoded, handed to the queue's business consumer and settled on the same channel.
 * The listener list keeps channel, consumer tag and business consumer together, so PrepareToStop
 * can cancel consumption and ForceStop, also run by Dispose, can close and dispose them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using RabbitMQ.Client;
using RabbitMQ.Client.Events;
using ServiceBroker.Infrastructure.Dto;
using ServiceBroker.Infrastructure.Enums;
using ServiceBroker.Infrastructure.Interfaces;
using ServiceBroker.Infrastructure.Interfaces.Consumer;
using ServiceBroker.Infrastructure.Messages;
using WeR.Infrastructure.Infrastructure.Ioc;
using WeR.Infrastructure.Interfaces.ServiceBroker;
using WeR.Infrastructure.Logging;
using WeR.Infrastructure.Logging.Entites;

namespace ServiceBroker.Infrastructure.Paganini
{
    /// <summary>
    /// Listens on each queue of its service that names a consumer, and hands every message's
    /// payload to the business-logic consumer registered under that name. Ok, Completed and
    /// NoAction are acknowledged; ToDeadLetter is rejected to the dead-letter queue; Error, Nack and
    /// no answer send the message again with its retry count raised, until the queue's retries are
    /// spent, and then to the dead-letter queue.
    /// </summary>
    public class PaganiniConsumer : PaganiniBase, IPaganiniConsumer
    {
        private static readonly Logger Logger = new(typeof(PaganiniConsumer), WeRLogicalUnit.ServiceBroker);
        private readonly List<(IChannel Channel, string ConsumerTag, IServiceBrokerMessageConsumer BlConsumer)> _listeners = new();

        protected override async Task InitAsync()
        {
            IExchangeSubConfiguration exchange = Exchange;
            // Queues without a consumer name get no channel; if none names one, nothing is
            // declared at all.
            foreach (var queue in exchange.Queues.Where(o => !string.IsNullOrEmpty(o.ConsumerName)))
            {
                // Resolved once, so this instance handles every delivery on the queue.
                var blConsumer = IocManager.Instance.Resolve<IServiceBrokerMessageConsumer>(queue.ConsumerName);
                var channel = await Connection.CreateChannelAsync();
                await DeclareAsync(channel, exchange.Name, exchange.Queues);
                // Per consumer: with PrefetchCount 5 at most five deliveries wait unsettled; size
                // 0 means no byte limit.
                await channel.BasicQosAsync(0, queue.PrefetchCount, false);
                var consumer = new AsyncEventingBasicConsumer(channel);
                consumer.ReceivedAsync += (_, delivery) => HandleDeliveryAsync(channel, queue, blConsumer, delivery);
                var consumerTag = await channel.BasicConsumeAsync(queue.Name, false, consumer);
                _listeners.Add((channel, consumerTag, blConsumer));
            }
        }

        private static async Task HandleDeliveryAsync(IChannel channel, IQueueConfiguration queue, IServiceBrokerMessageConsumer blConsumer, BasicDeliverEventArgs delivery)
        {
            ServerMessage message;
            try
            {
                message = ServerMessage.Deserialize(delivery.Body.ToArray());
            }
            catch (Exception ex)
            {
                Logger.Error(ex, nameof(HandleDeliveryAsync), queue.Name, "unreadable message");
                // Undecodable bytes go to the dead-letter queue unretried, never reaching the
                // consumer.
                await channel.BasicRejectAsync(delivery.DeliveryTag, false);
                return;
            }

            MessageConsumerResponse response = null;
            try
            {
                response = blConsumer.HandleMessage(message.Payload);
            }
            catch (Exception ex)
            {
                Logger.Error(ex, nameof(HandleDeliveryAsync), queue.Name, message.MessageType);
            }

            // An exception or a null response counts as Error.
            var responseType = response?.ResponseType ?? MessageConsumerResponseTypes.Error;
            if (responseType is MessageConsumerResponseTypes.Ok or MessageConsumerResponseTypes.NoAction)
            {
                await channel.BasicAckAsync(delivery.DeliveryTag, false);
            }
            else if (responseType != MessageConsumerResponseTypes.ToDeadLetter && message.Header.RetryCount < queue.MaxRetries)
            {
                // With MaxRetries 3 a failing message returns with counts 1, 2 and 3; the delivery
                // carrying 3 is dead-lettered, so it is handled at most four times.
                message.Header.RetryCount++;
                // Publishing before acking means a failure between the two leaves a duplicate
                // rather than a lost message.
                await channel.BasicPublishAsync(string.Empty, queue.Name, true, CreateProperties(message), message.Serialize());
                await channel.BasicAckAsync(delivery.DeliveryTag, false);
            }
            else
            {
                await channel.BasicRejectAsync(delivery.DeliveryTag, false);
            }
        }

        /// <summary> Takes no new messages; those in hand finish. </summary>
        public void PrepareToStop()
        {
            foreach (var listener in _listeners)
            {
                // Channels stay open, so running handlers can still settle their deliveries.
                listener.Channel.BasicCancelAsync(listener.ConsumerTag).GetAwaiter().GetResult();
            }
        }

        public void ForceStop()
        {
            foreach (var listener in _listeners)
            {
                // The broker requeues a closed channel's unacknowledged deliveries.
                listener.Channel.Dispose();
                listener.BlConsumer.Dispose();
            }

            // A second call then finds nothing to close.
            _listeners.Clear();
        }

        public override void Dispose()
        {
            ForceStop();
            base.Dispose();
        }
    }
}
