/*
 * Payloads are built by the container's IServerMessagePayloadFactory, wrapped into a message by
 * IServerMessageBuilder, serialized, and read back with ServerMessage.Deserialize. The tests
 * compare fields after this round trip: one covers three payload kinds, the other covers header
 * values set on an already built message.
 */
using ServiceBroker.Infrastructure.Enums;
using ServiceBroker.Infrastructure.Interfaces;
using ServiceBroker.Infrastructure.Interfaces.Payloads;
using ServiceBroker.Infrastructure.Messages;
using ServiceBroker.Infrastructure.Messages.Payloads;
using WeR.Infrastructure.Entites;
using Xunit;

namespace Zeus.Tests;

public class ServerMessageSerializationTests
{
    private readonly IServerMessagePayloadFactory _payloadFactory = ProgramContainer.Instance.Resolve<IServerMessagePayloadFactory>();
    private readonly IServerMessageBuilder _messageBuilder = ProgramContainer.Instance.Resolve<IServerMessageBuilder>();

    [Fact]
    public void PayloadsKeepTheFieldsOfEveryInterfaceLayer()
    {
        var timeZone = _payloadFactory.Build<IModifyPanelTimeZoneDataCommandPayload>();
        timeZone.PanelId = 4;
        timeZone.PanelTimeZoneChangeInterval = 30;
        timeZone.TimeZone = new PanelTimeZoneData { Name = "Europe/Rome", OperationType = TimeZoneOperationType.EXIT_DST };

        // The test never sets the message type. PanelCommands in the header comes from the factory
        // or the builder.
        var back = (IModifyPanelTimeZoneDataCommandPayload)RoundTrip(timeZone).Payload;

        Assert.Equal(ServerMessageTypes.PanelCommands, back.Header.MessageType);
        Assert.Equal((4, 30, "Europe/Rome", TimeZoneOperationType.EXIT_DST), (back.PanelId, back.PanelTimeZoneChangeInterval, back.TimeZone.Name, back.TimeZone.OperationType));

        var eup = _payloadFactory.Build<IEupHealthCareServerMessagePayload>();
        eup.PanelId = 12;
        eup.EventCode = "Fire_Alarm";
        var eupBack = (IEupHealthCareServerMessagePayload)RoundTrip(eup).Payload;
        Assert.Equal((12, "Fire_Alarm"), (eupBack.PanelId, eupBack.EventCode));

        var activities = _payloadFactory.Build<IActivitiesServerMessagePayload>();
        activities.Activities.Add(new ActivitiesServerMessagePayloadSingleActivity { Order = 2, SigId = 9 });
        // Assert.Single requires that exactly the one activity added survives the round trip.
        var activity = Assert.Single(((IActivitiesServerMessagePayload)RoundTrip(activities).Payload).Activities);
        Assert.Equal((2, 9), (activity.Order, activity.SigId));
    }

    [Fact]
    public void HeaderTravelsWithTheMessage()
    {
        var message = _messageBuilder.Build(_payloadFactory.Build<IPushConfigFileGenerationServerMessagePayload>());
        // The header is changed after Build but before Serialize, so serialization must read the
        // header as it is at that moment.
        message.Header.DelayTime = 5000;
        message.Header.Priority = 3;

        var back = ServerMessage.Deserialize(message.Serialize());

        // DelayTime and Priority are nullable; .Value throws if the round trip dropped them.
        Assert.Equal((message.Header.Id, message.Header.Version, 5000, 3), (back.Header.Id, back.Header.Version, back.Header.DelayTime.Value, back.Header.Priority.Value));
        Assert.Equal(ServerMessageTypes.PushConfigPanelFileGeneration, back.MessageType);
    }

    private ServerMessage RoundTrip(IServerMessagePayload payload)
    {
        // The caller casts Payload back to the interface it built.
        return ServerMessage.Deserialize(_messageBuilder.Build(payload).Serialize());
    }
}
