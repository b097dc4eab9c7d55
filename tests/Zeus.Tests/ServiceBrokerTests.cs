/*
 * Each test instance gets its own BrokerTestService, with a publisher and a consumer, and disposes
 * it afterwards. Answers queued on the consumer set its reply to the next delivery, which lets the
 * tests cause a redelivery or a dead-lettering.
 */
using ServiceBroker.Infrastructure.Enums;
using ServiceBroker.Infrastructure.Interfaces;
using ServiceBroker.Infrastructure.Interfaces.Payloads;
using ServiceBroker.Infrastructure.Messages;
using Xunit;

namespace Zeus.Tests;

[Collection(ServiceBrokerFileCollection.Name)]
public sealed class ServiceBrokerTests : IDisposable
{
    private readonly BrokerTestService _service = new();

    [Fact]
    public void PublishedMessageReachesTheConsumerRegisteredUnderTheConfiguredName()
    {
        // Publish returns a task of responses; Assert.Single expects exactly one.
        var responses = _service.Publisher.Publish(BuildAlertBytes(1, 2, 3)).Result;

        Assert.Equal(MessagePublisherResponseTypes.Ok, Assert.Single(responses).ResponseType);
        var delivered = Assert.IsAssignableFrom<IAlertByteServerMessagePayload>(_service.Consumer.Next());
        Assert.Equal(ServerMessageTypes.AdlAlertByte, delivered.Header.MessageType);
        Assert.Equal(new byte[] { 1, 2, 3 }, delivered.Data);
    }

    [Fact]
    public void ErrorIsDeliveredAgainAndToDeadLetterGoesToTheDeadLetterQueue()
    {
        // Error is the answer to the next delivery, so message 7 arrives a first time and then
        // again.
        _service.Consumer.Answers.Enqueue(MessageConsumerResponseTypes.Error);
        _service.Publisher.Publish(BuildAlertBytes(7)).Wait();
        Assert.Equal(new byte[] { 7 }, ((IAlertByteServerMessagePayload)_service.Consumer.Next()).Data);
        Assert.Equal(new byte[] { 7 }, ((IAlertByteServerMessagePayload)_service.Consumer.Next()).Data);

        // After the consumer answers ToDeadLetter, message 8 is read from the queue whose name is
        // the service name plus ".dead".
        _service.Consumer.Answers.Enqueue(MessageConsumerResponseTypes.ToDeadLetter);
        _service.Publisher.Publish(BuildAlertBytes(8)).Wait();
        _service.Consumer.Next();
        var deadLetter = _service.GetFromQueueAsync(_service.Name + ".dead").Result;
        var payload = (IAlertByteServerMessagePayload)ServerMessage.Deserialize(deadLetter).Payload;
        Assert.Equal(new byte[] { 8 }, payload.Data);
    }

    [Fact]
    public void DelayedMessageArrivesOnlyAfterItsDelay()
    {
        var message = BuildAlertBytes(5);
        // With a delay of 2000 ms, the message must still be missing after 1200 ms and arrive on
        // the following default wait.
        message.Header.DelayTime = 2000;

        var response = Assert.Single(_service.Publisher.Publish(message).Result);

        Assert.Equal(MessagePublisherResponseTypes.Delayed, response.ResponseType);
        Assert.Null(_service.Consumer.Next(TimeSpan.FromMilliseconds(1200)));
        Assert.NotNull(_service.Consumer.Next());
    }

    private static IServerMessage BuildAlertBytes(params byte[] data)
    {
        // Alert byte messages are built through the container's factory and builder, as the
        // program builds them.
        var payload = ProgramContainer.Instance.Resolve<IServerMessagePayloadFactory>().Build<IAlertByteServerMessagePayload>();
        payload.Data = data;
        return ProgramContainer.Instance.Resolve<IServerMessageBuilder>().Build(payload);
    }

    public void Dispose()
    {
        _service.Dispose();
    }
}
