/*
 * Receives the per-subscriber payloads that EupHealthCareMessageConsumer publishes. The untyped
 * HandleMessage converts and passes on only EupInternalSubscriberManager messages, sending all
 * others to dead letter. The typed one parses the subscriber id, fetches that subscriber's manager
 * from the cache, and returns the manager's SendMessage answer, or NoAction when ShouldSend
 * declines.
 */
using LORRITOR.EventUploader.Infrastructure.Interfaces;
using ServiceBroker.Infrastructure.Dto;
using ServiceBroker.Infrastructure.Enums;
using ServiceBroker.Infrastructure.Interfaces;
using ServiceBroker.Infrastructure.Interfaces.Consumer;
using ServiceBroker.Infrastructure.Interfaces.Payloads;

namespace LORRITOR.EventUploader.Infrastructure;

/// <summary>
/// Hands a subscriber's message to that subscriber's manager, whose answer is the consumer's.
/// </summary>
public class EupSubscriberManagerMessageConsumer : IServiceBrokerMessageConsumerBlMessageHandler<IEupSubscriberManagerInternalServerMessagePayload>
{
    public static string RegistrationName = "EventUploaderSubscriber";
    private readonly IEupSubscriberManagerCache _eupSubscriberManagerCache;
    private readonly ServiceBrokerMessageConverter<IEupSubscriberManagerInternalServerMessagePayload> _messagePayloadConverter = new();

    public EupSubscriberManagerMessageConsumer(IEupSubscriberManagerCache eupSubscriberManagerCache)
    {
        _eupSubscriberManagerCache = eupSubscriberManagerCache;
    }

    public MessageConsumerResponse HandleMessage(IServerMessagePayload message)
    {
        switch (message.Header.MessageType)
        {
            case ServerMessageTypes.EupInternalSubscriberManager:
                return HandleMessage(_messagePayloadConverter.GetMessage(message));
            default:
                return new MessageConsumerResponse { ResponseType = MessageConsumerResponseTypes.ToDeadLetter };
        }
    }

    public MessageConsumerResponse HandleMessage(IEupSubscriberManagerInternalServerMessagePayload message)
    {
        // Neither failure is caught here: a non-numeric Identifier makes int.Parse throw, and an
        // unknown subscriber makes the cache's Load throw KeyNotFoundException.
        var subscriberManager = _eupSubscriberManagerCache.Get(int.Parse(message.Identifier));
        // SubscriberManager compares Identifier with its own id as text. It declines only when the
        // text differs from the parsed number: "017" parses to 17 but is not "17", so the result
        // is NoAction.
        return subscriberManager.ShouldSend(message)
            ? subscriberManager.SendMessage(message)
            : new MessageConsumerResponse { ResponseType = MessageConsumerResponseTypes.NoAction };
    }

    public void Dispose()
    {
    }
}
