/*
 * Three channel handlers that differ only in which record flag enables them and which channel they
 * set. A record with several flags set gets a payload from each matching handler.
 */
using WeR.Infrastructure.Enums.AdlEventModel;
using WeR.Infrastructure.ServiceBroker.Dto;

namespace ServiceBroker.Infrastructure.Interfaces.Extentions;

public class SMSNotificationMessageHandler : NotificationMessageHandlerBase
{
    protected override bool ShouldBuildMessage(NotificationMessageDto notificationMessage)
    {
        // The SMS payload is built only when the record's SmsNotification flag is true.
        return notificationMessage.SmsNotification;
    }

    protected override NotificationTypes NotificationType => NotificationTypes.SMS;
}

public class EmailNotificationMessageHandler : NotificationMessageHandlerBase
{
    protected override bool ShouldBuildMessage(NotificationMessageDto notificationMessage)
    {
        // The email payload is built only when the record's EmailNotification flag is true.
        return notificationMessage.EmailNotification;
    }

    protected override NotificationTypes NotificationType => NotificationTypes.Email;
}

public class PushNotificationMessageHandler : NotificationMessageHandlerBase
{
    protected override bool ShouldBuildMessage(NotificationMessageDto notificationMessage)
    {
        // The push payload is built only when the record's PushNotification flag is true.
        return notificationMessage.PushNotification;
    }

    protected override NotificationTypes NotificationType => NotificationTypes.Push;
}
