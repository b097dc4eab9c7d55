using System.Collections.Concurrent;
using Newtonsoft.Json.Linq;
using RabbitMQ.Client;
using ServiceBroker.Infrastructure.Cache;
using ServiceBroker.Infrastructure.Configuration;
using ServiceBroker.Infrastructure.Dto;
using ServiceBroker.Infrastructure.Enums;
using ServiceBroker.Infrastructure.Interfaces;
using ServiceBroker.Infrastructure.Interfaces.Consumer;
using ServiceBroker.Infrastructure.Interfaces.Payloads;
using ServiceBroker.Infrastructure.Messages;
using WeR.Infrastructure.Utilities.Service;
using Xunit;

namespace Zeus.Tests;

[Collection(ServiceBrokerFileCollection.Name)]
public class ServiceBrokerTests : IDisposable
{
    private static readonly string TopologyPath = Path.Combine(ServiceUtilitiesHelper.GetServiceRootPath(), "servicebrokertopology.json");
    private readonly string _service = "BrokerTest" + Guid.NewGuid().ToString("N");
    private readonly RecordingConsumer _consumer = new();
    private readonly IPaganiniConsumer _paganiniConsumer;
    private readonly IPaganiniPublisherProxy _publisher;

    public ServiceBrokerTests()
    {
        var ioc = ProgramContainer.Instance;
        ioc.RegisterInstance<IServiceBrokerMessageConsumer>(_consumer, _service);

        var shipped = File.ReadAllText(TopologyPath);
        try
        {
            var topology = JObject.Parse(shipped);
            topology["services"][_service] = JObject.FromObject(new { exchange = _service, queues = new[] { new { name = _service, consumerName = _service, maxRetries = 1 } } });
            File.WriteAllText(TopologyPath, topology.ToString());
            var loadingParameters = new PaganiniLoadingParamters { ServiceIdentifier = _service };
            _paganiniConsumer = ServiceBrokerCache.Instance.GetConsumer(_service, loadingParameters);
            _publisher = ServiceBrokerCache.Instance.GetPublisherProxy(_service, loadingParameters);
        }
        finally
        {
            File.WriteAllText(TopologyPath, shipped);
        }
    }

    [Fact]
    public void PublishedMessageReachesTheConsumerRegisteredUnderTheConfiguredName()
    {
        var responses = _publisher.Publish(BuildAlertBytes(1, 2, 3)).Result;

        Assert.Equal(MessagePublisherResponseTypes.Ok, Assert.Single(responses).ResponseType);
        var delivered = Assert.IsAssignableFrom<IAlertByteServerMessagePayload>(_consumer.Next());
        Assert.Equal(ServerMessageTypes.AdlAlertByte, delivered.Header.MessageType);
        Assert.Equal(new byte[] { 1, 2, 3 }, delivered.Data);
    }

    [Fact]
    public void ErrorIsDeliveredAgainAndToDeadLetterGoesToTheDeadLetterQueue()
    {
        _consumer.Answers.Enqueue(MessageConsumerResponseTypes.Error);
        _publisher.Publish(BuildAlertBytes(7)).Wait();
        Assert.Equal(new byte[] { 7 }, ((IAlertByteServerMessagePayload)_consumer.Next()).Data);
        Assert.Equal(new byte[] { 7 }, ((IAlertByteServerMessagePayload)_consumer.Next()).Data);

        _consumer.Answers.Enqueue(MessageConsumerResponseTypes.ToDeadLetter);
        _publisher.Publish(BuildAlertBytes(8)).Wait();
        _consumer.Next();
        var deadLetter = GetFromQueueAsync(_service + ".dead").Result;
        var payload = (IAlertByteServerMessagePayload)ServerMessage.Deserialize(deadLetter).Payload;
        Assert.Equal(new byte[] { 8 }, payload.Data);
    }

    [Fact]
    public void FailedMessageGoesToTheDeadLetterQueueWhenItsRetriesAreSpent()
    {
        _consumer.Answers.Enqueue(MessageConsumerResponseTypes.Error);
        _consumer.Answers.Enqueue(MessageConsumerResponseTypes.Error);
        _publisher.Publish(BuildAlertBytes(9)).Wait();
        _consumer.Next();
        _consumer.Next();

        Assert.NotNull(GetFromQueueAsync(_service + ".dead").Result);
    }

    [Fact]
    public void DelayedMessageArrivesOnlyAfterItsDelay()
    {
        var message = BuildAlertBytes(5);
        message.Header.DelayTime = 2000;

        var response = Assert.Single(_publisher.Publish(message).Result);

        Assert.Equal(MessagePublisherResponseTypes.Delayed, response.ResponseType);
        Assert.Null(_consumer.Next(TimeSpan.FromMilliseconds(1200)));
        Assert.NotNull(_consumer.Next());
    }

    private static IServerMessage BuildAlertBytes(params byte[] data)
    {
        var payload = ProgramContainer.Instance.Resolve<IServerMessagePayloadFactory>().Build<IAlertByteServerMessagePayload>();
        payload.Data = data;
        return ProgramContainer.Instance.Resolve<IServerMessageBuilder>().Build(payload);
    }

    private async Task<byte[]> GetFromQueueAsync(string queue)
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
        ServiceBrokerCache.Instance.Remove(_service, ServiceBrokerConfigurationBrokerTypeEnum.Subscriber);
        ServiceBrokerCache.Instance.Get<IPaganiniPublisher>(_service, ServiceBrokerConfigurationBrokerTypeEnum.Publisher).Dispose();
        ServiceBrokerCache.Instance.Remove(_service, ServiceBrokerConfigurationBrokerTypeEnum.Publisher);
        using var connection = new ConnectionFactory { HostName = "localhost" }.CreateConnectionAsync().Result;
        using var channel = connection.CreateChannelAsync().Result;
        foreach (var queue in new[] { _service, _service + ".dead", _service + ".wait" })
        {
            channel.QueueDeleteAsync(queue).Wait();
        }

        channel.ExchangeDeleteAsync(_service).Wait();
    }

    /// <summary>
    /// Answers each delivery with the next queued answer, Ok when none is queued, and hands the
    /// payloads to the test.
    /// </summary>
    private class RecordingConsumer : IServiceBrokerMessageConsumer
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
