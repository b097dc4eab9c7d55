/*
 * Processes delayed alert messages and, for each device, either publishes the last notification or
 * postpones it again. The generic HandleMessage filters by message type and converts the payload.
 * The typed overload then reads the device's notified state and asks the notification handler for
 * a status. NotSevereEvent rebuilds the alert from the stored original message, publishes it and
 * marks it sent. NotValidEvent hands the payload to PostponedEventMessageHelper, which republishes
 * it with a delay. Any other status does nothing.
 */
using System;
using LORRITOR.TimeZone;
using WeR.Infrastructure.Infrastructure.Ioc;
using WeR.Infrastructure.Interfaces.AdlEventModel;
using WeR.Infrastructure.Interfaces.Notification;
using WeR.Infrastructure.Interfaces.Panel;
using WeR.Infrastructure.Logging;
using WeR.Infrastructure.Logging.Entites;
using ServiceBroker.Infrastructure.Cache;
using ServiceBroker.Infrastructure.Dto;
using ServiceBroker.Infrastructure.Enums;
using ServiceBroker.Infrastructure.Interfaces;
using ServiceBroker.Infrastructure.Interfaces.Consumer;
using ServiceBroker.Infrastructure.Interfaces.Payloads;
using BL.PanelDetections.ParsingMessageConsumer;
using WeR.Infrastructure.Aop;

namespace BL.PanelDetections.PostponedEventConsumer;

public class PostponedEventConsumer : IServiceBrokerMessageConsumerBlMessageHandler<IPostponedServerMessagePayload>
{
    private readonly INotificationEventHandler _notificationEventHandler;
    private readonly IDevicesDataManagerAdl _devicesDataManagerAdl;
    protected readonly Logger Logger = new(typeof(PostponedEventConsumer), WeRLogicalUnit.Panel);

    private readonly ServiceBrokerMessageConverter<IPostponedServerMessagePayload> _messagePayloadConverterPostponed
        = new();

    private readonly PostponedEventMessageHelper _postponedEventMessageHelper = new();

    public PostponedEventConsumer(INotificationEventHandler notificationEventHandler,
        IDevicesDataManagerAdl devicesDataManagerAdl)
    {
        _notificationEventHandler = notificationEventHandler;
        _devicesDataManagerAdl = devicesDataManagerAdl;
    }

    [LogMethod]
    [DoNotRewrite]
    public MessageConsumerResponse HandleMessage(IServerMessagePayload message)
    {
        // Exceptions from conversion or handling are logged and swallowed, so the caller still
        // gets Completed instead of an error.
        try
        {
            // Only PostponedTriggeredEvent messages are processed, and they return NoAction from
            // the typed overload; every other type falls through to Completed.
            if (message.Header.MessageType == ServerMessageTypes.PostponedTriggeredEvent)
                return HandleMessage(_messagePayloadConverterPostponed.GetMessage(message));
        }
        catch (Exception e)
        {
            Logger.Error(e, "HandleMessage");
        }

        return new MessageConsumerResponse { ResponseType = MessageConsumerResponseTypes.Completed };
    }

    [LogMethod]
    [DoNotRewrite]
    public MessageConsumerResponse HandleMessage(IPostponedServerMessagePayload startmessage)
    {
        var deviceNotifiedState = _devicesDataManagerAdl.GetDeviceNotifiedState(
            startmessage.PanelId, startmessage.DeviceId);
        switch (_notificationEventHandler.IsNeedToSendLastNotification(deviceNotifiedState, startmessage.EventType,
                    startmessage.Sequence)
                .ResultStatus)
        {
            case AdlNotificationEventStatesEnum.NotSevereEvent:
                // The alert is rebuilt from the original message stored in the device state, not
                // from this payload, and its panel time replaces CreateDate.
                var parsedAlert = new ParseV1Alerts().ParseBytes(deviceNotifiedState.OriginalMessageToBytes());
                startmessage.CreateDate = parsedAlert.PanelTime;

                new Parser().BuildAndPublishAlertMessage(startmessage.PanelId,
                    startmessage.DeviceId, startmessage.CreateDate, DateTime.Now, "EHCPV",
                    new int?[5], 0, deviceNotifiedState.OriginalMessage, parsedAlert);

                _notificationEventHandler.SetAlertSent(parsedAlert, startmessage.EventType);
                break;
            case AdlNotificationEventStatesEnum.NotValidEvent:
                // The same payload, with its Sequence unchanged, goes back on the delayed queue,
                // so the check runs again after the delay.
                _postponedEventMessageHelper.CreatePostponedEventMessage(startmessage);
                break;
        }

        return new MessageConsumerResponse { ResponseType = MessageConsumerResponseTypes.NoAction };
    }

    [LogMethod]
    [DoNotRewrite]
    public void Dispose()
    {
    }
}
