/*
 * Init loads the queue configuration, opens the connection, relays its blocked and unblocked
 * notifications as plain events, and only then runs the subclass's InitAsync, so Connection and
 * Exchange are set before subclass code uses them. Subclasses declare their queues with
 * DeclareAsync and take publish properties from CreateProperties.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using RabbitMQ.Client;
using ServiceBroker.Infrastructure.Configuration;
using ServiceBroker.Infrastructure.Dto;
using ServiceBroker.Infrastructure.Extentions;
using ServiceBroker.Infrastructure.Interfaces;
using WeR.Infrastructure.Interfaces.ServiceBroker;

namespace ServiceBroker.Infrastructure.Paganini
{
    /// <summary>
    /// The broker connection of one publisher or consumer, with the topology of its service
    /// declared: a direct exchange, and for each queue its dead-letter queue and the wait queue
    /// that delayed messages expire from into the queue.
    /// </summary>
    public abstract class PaganiniBase : IPaganini
    {
        public const string DeadLetterQueueSuffix = ".dead";
        public const string WaitQueueSuffix = ".wait";
        /// <summary>
        /// Serves both as the queues' x-max-priority and as the clamp on message priority, keeping
        /// the two in step.
        /// </summary>
        private const int MaxPriority = 10;

        protected IConnection Connection { get; private set; }

        protected ExchangeConfiguration Exchange { get; private set; }

        public event Action ConnectionBlocked;
        public event Action ConnectionUnblocked;

        public bool IsCached => true;

        public void Init(PaganiniLoadingParamters loadingParameters)
        {
            var configuration = QueueConnectionConfiguration.Load();
            Exchange = configuration.GetExchange(loadingParameters.ToQueueConnectionConfigurationLoaderParameters());

            var connectionFactory = new ConnectionFactory();
            connectionFactory.Load(configuration.Connection);
            // Blocks until the connection is open; a failure leaves Init as the original exception
            // rather than an AggregateException.
            Connection = connectionFactory.CreateConnectionAsync().GetAwaiter().GetResult();
            Connection.ConnectionBlockedAsync += (_, _) => Raise(ConnectionBlocked);
            Connection.ConnectionUnblockedAsync += (_, _) => Raise(ConnectionUnblocked);

            InitAsync().GetAwaiter().GetResult();
        }

        protected abstract Task InitAsync();

        /// <summary>
        /// RabbitMQ accepts a repeated declaration only with identical arguments, so changing these
        /// for queues that already exist makes the declaration fail.
        /// </summary>
        protected async Task DeclareAsync(IChannel channel, string exchangeName, IEnumerable<IQueueConfiguration> queues)
        {
            await channel.ExchangeDeclareAsync(exchangeName, ExchangeType.Direct, durable: true);
            foreach (var queue in queues)
            {
                await channel.QueueDeclareAsync(queue.Name + DeadLetterQueueSuffix, durable: true, exclusive: false, autoDelete: false);
                // Rejected messages go through the default exchange, which routes by queue name,
                // into the .dead queue.
                await channel.QueueDeclareAsync(queue.Name, durable: true, exclusive: false, autoDelete: false, arguments: new Dictionary<string, object>
                {
                    ["x-max-priority"] = MaxPriority,
                    ["x-dead-letter-exchange"] = string.Empty,
                    ["x-dead-letter-routing-key"] = queue.Name + DeadLetterQueueSuffix
                });
                // Nothing here consumes the wait queue; a message that expires in it is
                // dead-lettered through the exchange with the main queue's name as routing key,
                // which the binding below delivers to the main queue.
                await channel.QueueDeclareAsync(queue.Name + WaitQueueSuffix, durable: true, exclusive: false, autoDelete: false, arguments: new Dictionary<string, object>
                {
                    ["x-dead-letter-exchange"] = exchangeName,
                    ["x-dead-letter-routing-key"] = queue.Name
                });
                await channel.QueueBindAsync(queue.Name, exchangeName, queue.Name);
            }
        }

        /// <summary>
        /// Persistent, so messages in these durable queues outlive a broker restart. Priority is
        /// clamped before the byte cast: null gives 0, 25 gives 10, -3 gives 0.
        /// </summary>
        protected static BasicProperties CreateProperties(IServerMessage message)
        {
            return new BasicProperties
            {
                Persistent = true,
                MessageId = message.Header.Id.ToString(),
                Priority = (byte)Math.Clamp(message.Header.Priority ?? 0, 0, MaxPriority)
            };
        }

        public virtual void Dispose()
        {
            Connection?.Dispose();
        }

        private static Task Raise(Action action)
        {
            action?.Invoke();
            return Task.CompletedTask;
        }
    }
}
