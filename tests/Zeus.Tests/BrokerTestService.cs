using System.Collections.Concurrent;
using Newtonsoft.Json.Linq;
using RabbitMQ.Client;
using ServiceBroker.Infrastructure.Cache;
using ServiceBroker.Infrastructure.Configuration;
using ServiceBroker.Infrastructure.Dto;
using ServiceBroker.Infrastructure.Enums;
using ServiceBroker.Infrastructure.Interfaces;
using ServiceBroker.Infrastructure.Interfaces.Consumer;
using WeR.Infrastructure.Utilities.Service;

namespace Zeus.Tests;

/// <summary>
/// A service of its own on the real broker for one test: its exchange and queue, consumed by a
/// recording consumer, and the cached publisher and consumer of the logic unit set to it. Tests
/// that use it belong to the service broker settings collection.
/// </summary>
public sealed class BrokerTestService : IDisposable
{
    private static readonly string TopologyPath = Path.Combine(ServiceUtilitiesHelper.GetServiceRootPath(), "servicebrokertopology.json");
    private readonly string _logicUnit;
    private readonly IPaganiniConsumer _paganiniConsumer;

    public BrokerTestService(string logicUnit = null, int maxRetries = 1)
    {
        _logicUnit = logicUnit ?? Name;
        ProgramContainer.Instance.RegisterInstance<IServiceBrokerMessageConsumer>(Consumer, Name);

        var shipped = File.ReadAllText(TopologyPath);
        try
        {
            var topology = JObject.Parse(shipped);
            topology["services"][Name] = JObject.FromObject(new { exchange = Name, queues = new[] { new { name = Name, consumerName = Name, maxRetries } } });
            File.WriteAllText(TopologyPath, topology.ToString());
            var loadingParameters = new PaganiniLoadingParamters { ServiceIdentifier = Name };
            // A publisher or consumer of the logic unit that an earlier test left in the cache is set aside.
            ServiceBrokerCache.Instance.Remove(_logicUnit, ServiceBrokerConfigurationBrokerTypeEnum.Subscriber);
            ServiceBrokerCache.Instance.Remove(_logicUnit, ServiceBrokerConfigurationBrokerTypeEnum.Publisher);
            _paganiniConsumer = ServiceBrokerCache.Instance.GetConsumer(_logicUnit, loadingParameters);
            Publisher = ServiceBrokerCache.Instance.GetPublisherProxy(_logicUnit, loadingParameters);
        }
        finally
        {
            File.WriteAllText(TopologyPath, shipped);
        }
    }

    /// <summary> The service's name, which is also its exchange, its queue and its consumer's name. </summary>
    public string Name { get; } = "BrokerTest" + Guid.NewGuid().ToString("N");

    public RecordingConsumer Consumer { get; } = new();

    public IPaganiniPublisherProxy Publisher { get; }

    public async Task<byte[]> GetFromQueueAsync(string queue)
    {
        await using var connection = await new ConnectionFactory { HostName = "localhost" }.CreateConnectionAsync();
        await using var channel = await connection.CreateChannelAsync();
        for (var attempt = 0; attempt < 50; attempt++)
        {
            var result = await channel.BasicGetAsync(queue, true);
            if (result != null)
            {
                return result.Body.ToArray();
            }

            await Task.Delay(100);
        }

        return null;
    }

    public void Dispose()
    {
        _paganiniConsumer.Dispose();
        ServiceBrokerCache.Instance.Remove(_logicUnit, ServiceBrokerConfigurationBrokerTypeEnum.Subscriber);
        ServiceBrokerCache.Instance.Get<IPaganiniPublisher>(_logicUnit, ServiceBrokerConfigurationBrokerTypeEnum.Publisher).Dispose();
        ServiceBrokerCache.Instance.Remove(_logicUnit, ServiceBrokerConfigurationBrokerTypeEnum.Publisher);
        using var connection = new ConnectionFactory { HostName = "localhost" }.CreateConnectionAsync().Result;
        using var channel = connection.CreateChannelAsync().Result;
        foreach (var queue in new[] { Name, Name + ".dead", Name + ".wait" })
        {
            channel.QueueDeleteAsync(queue).Wait();
        }

        channel.ExchangeDeleteAsync(Name).Wait();
    }

    /// <summary>
    /// Answers each delivery with the next queued answer, Ok when none is queued, and hands the
    /// payloads to the test.
    /// </summary>
    public class RecordingConsumer : IServiceBrokerMessageConsumer
    {
        private readonly BlockingCollection<IServerMessagePayload> _delivered = new();

        public ConcurrentQueue<MessageConsumerResponseTypes> Answers { get; } = new();

        public MessageConsumerResponse HandleMessage(IServerMessagePayload message)
        {
            _delivered.Add(message);
            return new MessageConsumerResponse { ResponseType = Answers.TryDequeue(out var answer) ? answer : MessageConsumerResponseTypes.Ok };
        }

        public IServerMessagePayload Next(TimeSpan? timeout = null)
        {
            return _delivered.TryTake(out var payload, timeout ?? TimeSpan.FromSeconds(10)) ? payload : null;
        }

        public void Dispose()
        {
        }
    }
}
