/*
 * Maps a NotificationMessageDto to an INotificationMessagePayload, which is itself a server
 * message payload.
 */
using ServiceBroker.Infrastructure.Interfaces.Payloads;
using WeR.Infrastructure.ServiceBroker.Dto;

namespace ServiceBroker.Infrastructure.Interfaces.Extentions
{
    public interface INotificationMessageHandler
    {
        INotificationMessagePayload BuildNotificationMessagePayload(NotificationMessageDto notificationMessage);
    }
}
