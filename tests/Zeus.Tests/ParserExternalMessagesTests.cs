/*
 * Feeds the ADLParser consumer payloads other than panel alerts: server events, raw panel
 * information records, outside systems' messages and USM messages. Each payload first goes through
 * OverTheWire, so the handler gets what the broker would deliver. After HandleMessage, each test
 * reads back the row the handler wrote, or, for USM, the real-time alert published to a test
 * broker service. Parser data is prepared once for the class, and the class sits in
 * ServiceBrokerFileCollection, so xUnit does not run it in parallel with other classes of that
 * collection.
 */
using System.Text;
using LORRITOR.Bumblebee.Events;
using ProtoBuf;
using ServiceBroker.Infrastructure.Enums;
using ServiceBroker.Infrastructure.Interfaces;
using ServiceBroker.Infrastructure.Interfaces.Consumer;
using ServiceBroker.Infrastructure.Interfaces.Payloads;
using ServiceBroker.Infrastructure.Messages;
using WeR.Infrastructure.Entites;
using WeR.Infrastructure.Enums;
using WeR.Infrastructure.Interfaces.KafkaEvents;
using Xunit;

namespace Zeus.Tests;

/// <summary>
/// The parser's queue also takes server events, panel information records, outside systems'
/// events and USM messages: each payload crosses the wire as the broker carries it and goes to the
/// consumer the program registers as "ADLParser"; what its handler stores is read from the DB.
/// </summary>
[Collection(ServiceBrokerFileCollection.Name)]
public sealed class ParserExternalMessagesTests
{
    /// <summary>
    /// Runs once, before the first test of the class uses the parser data.
    /// </summary>
    static ParserExternalMessagesTests()
    {
        ParserDatabase.Prepare();
    }

    private readonly IServerMessagePayloadFactory _payloadFactory = ProgramContainer.Instance.Resolve<IServerMessagePayloadFactory>();
    /// <summary>
    /// The consumer is resolved by its registration key.
    /// </summary>
    private readonly IServiceBrokerMessageConsumer _consumer = ProgramContainer.Instance.Resolve<IServiceBrokerMessageConsumer>("ADLParser");

    [Fact]
    public void ServerEventIsStored()
    {
        var (account, panelId) = ParserDatabase.AddPanel();
        var payload = _payloadFactory.Build<IServerEventServerMessagePayload>();
        // The device and sender ids are fixed strings; the account and panel id tie the stored row
        // to this test's panel.
        payload.ServerEvent = new PanelServerEvent { ServerEventType = ServerEventTypesEnum.EpaMissingCSR, PanelId = panelId, Account = account, DeviceId = "D7", SenderId = "Server" };

        var response = _consumer.HandleMessage(OverTheWire(payload));

        Assert.Equal(MessageConsumerResponseTypes.Ok, response.ResponseType);
        var stored = Assert.Single(ParserTests.Rows("SELECT ServerEventType, Account, DeviceId, SerializedServerEvent FROM ServerEventTbl WHERE CpId = @panelId", ("@panelId", panelId)));
        // The stored serialized event must equal the payload's own SerialzedServerEvent.
        Assert.Equal(((int)ServerEventTypesEnum.EpaMissingCSR, account, "D7", payload.SerialzedServerEvent), (stored[0], stored[1], stored[2], stored[3]));
    }

    /// <summary>
    /// A raw-data report whose newest twelve hours are not worn raises the EPA-missing server event
    /// when the account's alert window is up to twelve hours.
    /// </summary>
    [Theory]
    [InlineData(8, 1)]
    [InlineData(13, 0)]
    public void NotWornActivityTrackerRaisesTheEpaMissingServerEvent(int notificationHours, int events)
    {
        // The account's EpaComplianceNotificationInHours comes from the case: 8 gives one event,
        // 13 gives none.
        var (account, panelId) = ParserDatabase.AddPanel("EpaComplianceNotificationInHours", notificationHours);
        // The event row's DeviceId holds the tracker's DeviceIdentifier, not its DeviceId of 1.
        AdlDatabase.Execute("INSERT INTO AdlDeviceTbl (CpId, DeviceId, DeviceFamily, DeviceIdentifier) VALUES (@panelId, 1, 1, 'TRACKER1')", ("@panelId", panelId));
        var alert = ParserTests.Alert(account, "IRD", "001" + "FFF000" + "0320" + "00C8" + "0064");
        var payload = _payloadFactory.Build<IAlertByteServerMessagePayload>();
        payload.Data = Encoding.ASCII.GetBytes(alert);

        _consumer.HandleMessage(OverTheWire(payload));

        var stored = ParserTests.Rows("SELECT ServerEventType, Account, DeviceId FROM ServerEventTbl WHERE CpId = @panelId", ("@panelId", panelId));
        // Enumerable.Repeat with a count of zero gives an empty sequence, so the 13-hour case
        // asserts that no rows exist.
        Assert.Equal(Enumerable.Repeat(new object[] { (int)ServerEventTypesEnum.EpaMissingCSR, account, "TRACKER1" }, events), stored);
    }

    [Fact]
    public void PanelInformationRecordsAreStored()
    {
        // The bytes are stored as given and read back whole.
        var records = new byte[] { 0x49, 0x56, 0x52, 0x00, 0xFF, 0x10 };
        var payload = _payloadFactory.Build<IPanelInformationRecordsByteServerMessagePayload>();
        payload.Data = records;

        var response = _consumer.HandleMessage(OverTheWire(payload));

        Assert.Equal(MessageConsumerResponseTypes.Ok, response.ResponseType);
        // Rows from earlier tests may exist, so only the newest by id is compared.
        Assert.Equal(records, AdlDatabase.Execute("SELECT Data FROM PanelInformationRecordsTbl ORDER BY PanelInformationRecordsId DESC"));
    }

    [Fact]
    public void KafkaMessageIsStoredAsACentralEvent()
    {
        // A fresh Guid makes the message unique, so its row is found by its text alone.
        var message = "{\"central\":\"" + Guid.NewGuid() + "\"}";
        var payload = _payloadFactory.Build<IKafkaMessageServerMessagePayload>();
        payload.OriginalMessage = message;

        var response = _consumer.HandleMessage(OverTheWire(payload));

        Assert.Equal(MessageConsumerResponseTypes.Ok, response.ResponseType);
        Assert.Equal((int)ExternalSystemPayloadTypesEnum.WeRCentralEvents, AdlDatabase.Execute("SELECT PayloadType FROM ExternalSystemEventTbl WHERE OriginalMessage = @message", ("@message", message)));
    }

    [Fact]
    public void PersMessageIsStoredAsAPeripheralEvent()
    {
        var message = "{\"peripheral\":\"" + Guid.NewGuid() + "\"}";
        // This follows the same path as the Kafka test; only the payload type and the stored
        // PayloadType differ.
        var payload = _payloadFactory.Build<IPersMessageServerMessagePayload>();
        payload.OriginalMessage = message;

        var response = _consumer.HandleMessage(OverTheWire(payload));

        Assert.Equal(MessageConsumerResponseTypes.Ok, response.ResponseType);
        Assert.Equal((int)ExternalSystemPayloadTypesEnum.WeRPeripheralEvents, AdlDatabase.Execute("SELECT PayloadType FROM ExternalSystemEventTbl WHERE OriginalMessage = @message", ("@message", message)));
    }

    /// <summary>
    /// A USM message (a panel's answer to a user command) in its events message takes the alert
    /// path: the panel's last message time is kept and its real-time alert is published.
    /// </summary>
    [Fact]
    public void UsmMessageTakesTheAlertPath()
    {
        var (account, panelId) = ParserDatabase.AddPanel();
        var usm = ParserTests.Alert(account, "USM", "01A" + "00");
        using var stream = new MemoryStream();
        // The USM text travels as the OriginalMessage of a protobuf-serialized EventsMessage
        // header, whose bytes become the payload's data.
        Serializer.Serialize(stream, new EventsMessage { Header = new EventsMessageHeader { OriginalMessage = usm } });
        var payload = _payloadFactory.Build<IUsmProtocolByteServerMessagePayload>();
        payload.Data = stream.ToArray();
        // Opened before handling so it receives the alert the handler publishes, and disposed at
        // the end of the test.
        using var realTimeAlerts = new BrokerTestService("Parser");

        var response = _consumer.HandleMessage(OverTheWire(payload));

        Assert.Equal(MessageConsumerResponseTypes.Ok, response.ResponseType);
        // Only that the last message time was set is checked, not its value.
        Assert.NotNull(AdlDatabase.Execute("SELECT LastMessageReceivedUtc FROM CpTbl WHERE CpId = @panelId", ("@panelId", panelId)));
        var published = Assert.IsAssignableFrom<IAlertRtProcServerMessagePayload>(realTimeAlerts.Consumer.Next());
        // The published alert carries the panel id and the USM text unchanged.
        Assert.Equal((panelId, usm), (published.iCpId, published.originalMsg));
    }

    /// <summary>
    /// Builds the server message, serializes it and deserializes it again. It returns the payload
    /// as a receiver would decode it, not the object passed in.
    /// </summary>
    private static IServerMessagePayload OverTheWire(IServerMessagePayload payload)
    {
        var builder = ProgramContainer.Instance.Resolve<IServerMessageBuilder>();
        return ServerMessage.Deserialize(builder.Build(payload).Serialize()).Payload;
    }
}
