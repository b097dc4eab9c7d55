/*
 * Publishes postponed-event messages to the "PostponedEvents" publisher with a header delay, so
 * that PostponedEventConsumer receives them later. One overload builds a new payload from an
 * alert, and the other republishes an existing payload as it is. Both act only when the send
 * validator reports the event type as handled, and both go through PublishToPostponedEvents. The
 * four collaborators are resolved from the IoC container when the helper is constructed.
 */
using WeR.Infrastructure.Infrastructure.Ioc;
using WeR.Infrastructure.Interfaces.AdlEventModel;
using WeR.Infrastructure.Interfaces.Notification;
using ServiceBroker.Infrastructure.Cache;
using ServiceBroker.Infrastructure.Interfaces;
using ServiceBroker.Infrastructure.Interfaces.Payloads;
using WeR.Infrastructure.Aop;

namespace BL.PanelDetections.PostponedEventConsumer;

public class PostponedEventMessageHelper
{
    private readonly IServerMessageBuilder _serverMessageBuilder = IocManager.Instance.Resolve<IServerMessageBuilder>();

    private readonly IServerMessagePayloadFactory _serverMessagePayloadFactory =
        IocManager.Instance.Resolve<IServerMessagePayloadFactory>();

    private readonly INotificationEventParameters _notificationEventParameters =
        IocManager.Instance.Resolve<INotificationEventParameters>();

    private readonly INotificationEventSendValidator _notificationEventSendValidator =
        IocManager.Instance.Resolve<INotificationEventSendValidator>();

    [LogMethod]
    [DoNotRewrite]
    public void CreatePostponedEventMessage(IAlertMsg alertMsg)
    {
        if (_notificationEventSendValidator.IsEventHandled(alertMsg.SpecificEvent.ehcpEvent))
        {
            var postponedServerMessagePayload = GetPostponedServerMessagePayload();
            postponedServerMessagePayload.OriginalMsg = alertMsg.OriginalMessage;
            postponedServerMessagePayload.PanelId = alertMsg.PanelId;
            postponedServerMessagePayload.DeviceId = alertMsg.SpecificEvent.deviceNumber;
            postponedServerMessagePayload.EventType = alertMsg.SpecificEvent.ehcpEvent;
            postponedServerMessagePayload.CreateDate = alertMsg.PanelUtcTime;
            // The sequence is computed once here; the consumer later passes it to the notification
            // handler together with the event type.
            postponedServerMessagePayload.Sequence = _notificationEventSendValidator.GetSequence(
                alertMsg.SpecificEvent,
                alertMsg.SpecificEvent.ehcpEvent);

            PublishToPostponedEvents(postponedServerMessagePayload);
        }
    }

    [LogMethod]
    [DoNotRewrite]
    public void CreatePostponedEventMessage(IPostponedServerMessagePayload payload)
    {
        if (_notificationEventSendValidator.IsEventHandled(payload.EventType))
        {
            PublishToPostponedEvents(payload);
        }
    }

    [LogMethod]
    [DoNotRewrite]
    private void PublishToPostponedEvents(IPostponedServerMessagePayload payload)
    {
        // Each call fetches a proxy from the cache, and using var disposes it when the method
        // returns.
        using var pub = GetPostponedEventsPublisher();
        var serverMessage = _serverMessageBuilder.Build(payload);
        // DefaultInterval is multiplied by 1000; for example, 30 becomes a DelayTime of 30000.
        serverMessage.Header.DelayTime = _notificationEventParameters.DefaultInterval * 1000;
        // Result blocks until publishing finishes and discards the value; a faulted task surfaces
        // here as an AggregateException.
        _ = pub.Publish(serverMessage).Result;
    }

    [LogMethod]
    [DoNotRewrite]
    private IPostponedServerMessagePayload GetPostponedServerMessagePayload()
    {
        return _serverMessagePayloadFactory.Build<IPostponedServerMessagePayload>();
    }

    private static IPaganiniPublisherProxy GetPostponedEventsPublisher() =>
        ServiceBrokerCache.Instance.GetPublisherProxy("PostponedEvents");
}
