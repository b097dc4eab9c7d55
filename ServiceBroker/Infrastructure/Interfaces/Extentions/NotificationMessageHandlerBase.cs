/*
 * Base for channel handlers that turn a notification record into a payload for a single channel.
 * Each subclass decides whether its channel applies and supplies its channel type. The base class
 * then builds the payload through a shared factory, copies the alert fields and stamps the
 * channel.
 */
using ServiceBroker.Infrastructure.Interfaces.Payloads;
using WeR.Infrastructure.Enums.AdlEventModel;
using WeR.Infrastructure.Infrastructure.Ioc;
using WeR.Infrastructure.ServiceBroker.Dto;

namespace ServiceBroker.Infrastructure.Interfaces.Extentions;

public abstract class NotificationMessageHandlerBase : INotificationMessageHandler
{
    /// <summary>
    /// Resolved once, when the type is first used, so the factory must already be registered in the
    /// IoC container by then.
    /// </summary>
    private static readonly IServerMessagePayloadFactory factory = IocManager.Instance.Resolve<IServerMessagePayloadFactory>();

    public INotificationMessagePayload? BuildNotificationMessagePayload(NotificationMessageDto notificationMessage)
    {
        // Returns null when the subclass declines the message. Callers must expect a null result.
        if (!ShouldBuildMessage(notificationMessage))
        {
            return null;
        }

        var clientMessagePayload = FillPayloadFromDto(notificationMessage);
        // The channel is set after the copy, so it always comes from the subclass and never from
        // the record.
        clientMessagePayload.NotificationType = NotificationType;

        return clientMessagePayload;
    }

    private static INotificationMessagePayload FillPayloadFromDto(NotificationMessageDto notificationMessage)
    {
        var clientMessagePayload = factory.Build<INotificationMessagePayload>();
        clientMessagePayload.CpId = notificationMessage.CpId;
        clientMessagePayload.AlrtGroupType = notificationMessage.AlrtGroupType;
        clientMessagePayload.AlrtSubType = notificationMessage.AlrtSubType;
        // The record's AlrtDateTime goes to the payload's AlertDateTime field.
        clientMessagePayload.AlertDateTime = notificationMessage.AlrtDateTime;
        clientMessagePayload.DeviceLabel = notificationMessage.DeviceLabel;
        clientMessagePayload.Severity = notificationMessage.Severity;
        clientMessagePayload.GenericParam = notificationMessage.GenericParam;
        clientMessagePayload.AlertIdDb = notificationMessage.AlertIdDb;
        clientMessagePayload.AlertMsg = notificationMessage.AlertMsg;

        return clientMessagePayload;
    }

    protected abstract bool ShouldBuildMessage(NotificationMessageDto notificationMessage);
    protected abstract NotificationTypes NotificationType { get; }
}
