/*
 * The untyped HandleMessage passes only EupHealthCare messages on, converted to the typed payload,
 * and sends the rest to dead letter. The typed handler gets the panel's subscriber ids from
 * IEupPanelCache and decodes the alert once. It then publishes one payload per subscriber to the
 * EventUploaderSubscriber logic unit, where EupSubscriberManagerMessageConsumer is registered. It
 * answers NoAction when there are no subscribers, Nack on the first failed publish, and Ok
 * otherwise.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using LORRITOR.EventUploader.Infrastructure.Interfaces;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using ServiceBroker.Infrastructure.Cache;
using ServiceBroker.Infrastructure.Dto;
using ServiceBroker.Infrastructure.Enums;
using ServiceBroker.Infrastructure.Interfaces;
using ServiceBroker.Infrastructure.Interfaces.Consumer;
using ServiceBroker.Infrastructure.Interfaces.Payloads;

namespace LORRITOR.EventUploader.Infrastructure;

/// <summary>
/// Takes an alert for the event uploader and hands it to each subscriber of its panel: one message
/// per subscriber, with the alert as JSON, to the subscriber managers' queue.
/// </summary>
public class EupHealthCareMessageConsumer : IServiceBrokerMessageConsumerBlMessageHandler<IEupHealthCareServerMessagePayload>
{
    /// <summary>
    /// The name the container factory uses to register this consumer.
    /// </summary>
    public static string RegistrationName = "EventUploader";
    /// <summary>
    /// This equals EupSubscriberManagerMessageConsumer.RegistrationName, so that consumer receives
    /// the payloads published here.
    /// </summary>
    private const string SubscriberManagerLogicUnit = "EventUploaderSubscriber";
    private readonly IEupPanelCache _eupPanelCache;
    private readonly IServerMessagePayloadFactory _serverMessagePayloadFactory;
    private readonly IServerMessageBuilder _serverMessageBuilder;
    /// <summary>
    /// The alert is a [DataContract] with few [DataMember]s; the subscribers read all its public members.
    /// </summary>
    private static readonly JsonSerializerSettings AlertJsonSettings = new() { ContractResolver = new AllMembersContractResolver() };
    /// <summary>
    /// Used only after the message type has been checked as EupHealthCare.
    /// </summary>
    private readonly ServiceBrokerMessageConverter<IEupHealthCareServerMessagePayload> _messagePayloadConverter = new();

    public EupHealthCareMessageConsumer(IEupPanelCache eupPanelCache, IServerMessagePayloadFactory serverMessagePayloadFactory, IServerMessageBuilder serverMessageBuilder)
    {
        _eupPanelCache = eupPanelCache;
        _serverMessagePayloadFactory = serverMessagePayloadFactory;
        _serverMessageBuilder = serverMessageBuilder;
    }

    public MessageConsumerResponse HandleMessage(IServerMessagePayload message)
    {
        switch (message.Header.MessageType)
        {
            case ServerMessageTypes.EupHealthCare:
                return HandleMessage(_messagePayloadConverter.GetMessage(message));
            default:
                return new MessageConsumerResponse { ResponseType = MessageConsumerResponseTypes.ToDeadLetter };
        }
    }

    public MessageConsumerResponse HandleMessage(IEupHealthCareServerMessagePayload message)
    {
        var subscribers = _eupPanelCache.GetPanelSubscribers(message.PanelId);
        // A panel with no subscriber rows returns before any decoding, so its alert is never
        // deserialized.
        if (subscribers.Length == 0)
        {
            return new MessageConsumerResponse { ResponseType = MessageConsumerResponseTypes.NoAction };
        }

        using var stream = new MemoryStream(Convert.FromBase64String(message.SerializedHealthCareEventsMessage));
        // The alert is deserialized and turned into JSON once, and the same string goes to every
        // subscriber.
        var data = JsonConvert.SerializeObject(new BinaryFormatter().Deserialize(stream), AlertJsonSettings);
        using var publisher = ServiceBrokerCache.Instance.GetPublisherProxy(SubscriberManagerLogicUnit);
        foreach (var subscriber in subscribers)
        {
            var payload = _serverMessagePayloadFactory.Build<IEupSubscriberManagerInternalServerMessagePayload>();
            // The subscriber id travels as text, and EupSubscriberManagerMessageConsumer parses it
            // back with int.Parse. For example, subscriber 17 is sent as "17".
            payload.Identifier = subscriber.ToString();
            payload.PanelId = message.PanelId;
            payload.AccountId = message.AccountId;
            payload.EventCode = message.EventCode;
            payload.Data = data;
            // Result blocks until the publish completes. The loop stops at the first failure:
            // subscribers earlier in the array already have their message, and later ones get none
            // from this call.
            if (publisher.Publish(_serverMessageBuilder.Build(payload)).Result.IsAnyResponseNotSuccess())
            {
                return MessageConsumerResponse.Nack();
            }
        }

        return MessageConsumerResponse.CreateOk();
    }

    public void Dispose()
    {
    }

    /// <summary>
    /// Replacing the member serialization with OptOut makes every public member serialize unless it
    /// is marked to be ignored, even on a DataContract type.
    /// </summary>
    private class AllMembersContractResolver : DefaultContractResolver
    {
        protected override IList<JsonProperty> CreateProperties(Type type, MemberSerialization memberSerialization)
        {
            return base.CreateProperties(type, MemberSerialization.OptOut);
        }
    }
}
