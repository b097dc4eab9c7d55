using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using LORRITOR.EventUploader.Common;
using LORRITOR.EventUploader.Common.Interfaces;
using LORRITOR.EventUploader.Infrastructure.Interfaces;
using ServiceBroker.Infrastructure.Dto;
using ServiceBroker.Infrastructure.Enums;
using ServiceBroker.Infrastructure.Interfaces.Payloads;
using WeR.Infrastructure.Communication.EventUploader;
using WeR.Infrastructure.Infrastructure.Ioc;
using WeR.Infrastructure.Logging;
using WeR.Infrastructure.Logging.Entites;

namespace LORRITOR.EventUploader.Infrastructure;

/// <summary>
/// Sends a subscriber's messages through its plug-in chain: every filter must allow the message, the
/// formatter writes it (null: nothing to send) and the transmitter sends it. A failed transmission
/// puts the subscriber into error mode and asks for the message again; the next one sent takes it
/// out. A message that the chain cannot filter or format goes to the dead-letter queue.
/// </summary>
public class SubscriberManager : ISubscriberManager
{
    private static readonly Logger Logger = new(typeof(SubscriberManager), WeRLogicalUnit.EventPublish);
    private readonly IExtensionsAssembliesManager _extensionsAssembliesManager;
    private List<IFilter> _filters;
    private IFormatter<string> _formatter;
    private ITransmitter<string> _transmitter;
    private bool _inErrorMode;

    public SubscriberManager(IExtensionsAssembliesManager extensionsAssembliesManager)
    {
        _extensionsAssembliesManager = extensionsAssembliesManager;
    }

    public int Id { get; private set; }

    public event EventHandler<SubscriberManagerTransmissionErrorEventArgs> OnTransmissionErrorStateChanged;

    /// <summary>
    /// Each plug-in is a new instance from the container, set to the subscriber before first use.
    /// </summary>
    public void Init(EupSubscriberManagerDto subscriberManagerDto)
    {
        Id = subscriberManagerDto.Id;
        _filters = subscriberManagerDto.FilterTypes.Select(CreatePlugin<IFilter>).ToList();
        _filters.ForEach(o => o.SubscriberId = Id);
        _formatter = CreatePlugin<IFormatter<string>>(subscriberManagerDto.FormatterType);
        _formatter.SubscriberId = Id;
        _transmitter = CreatePlugin<ITransmitter<string>>(subscriberManagerDto.TransmitterType);
        _transmitter.SubscriberId = Id;
    }

    public bool ShouldSend(IEupSubscriberManagerInternalServerMessagePayload message)
    {
        return message.Identifier == Id.ToString();
    }

    public MessageConsumerResponse SendMessage(IEupSubscriberManagerInternalServerMessagePayload message)
    {
        var state = new ConcurrentDictionary<string, object>();
        string body;
        try
        {
            if (!_filters.All(o => o.AllowSend(message, state)))
            {
                return new MessageConsumerResponse { ResponseType = MessageConsumerResponseTypes.NoAction };
            }

            body = _formatter.Serialize(message, state);
        }
        catch (Exception ex)
        {
            Logger.Error(ex, nameof(SendMessage), Id, message.EventCode);
            return new MessageConsumerResponse { ResponseType = MessageConsumerResponseTypes.ToDeadLetter };
        }

        if (body == null)
        {
            return new MessageConsumerResponse { ResponseType = MessageConsumerResponseTypes.NoAction };
        }

        var transmitted = false;
        try
        {
            transmitted = _transmitter.Transmit(body, state);
        }
        catch (TransmitterException ex)
        {
            Logger.Error(ex, nameof(SendMessage), Id);
        }

        SetErrorMode(!transmitted);
        return transmitted ? MessageConsumerResponse.CreateOk() : MessageConsumerResponse.Nack();
    }

    /// <summary>
    /// Nothing is in flight between calls: each SendMessage runs the chain to its end.
    /// </summary>
    public void Abort()
    {
    }

    public void Dispose()
    {
        foreach (var plugin in _filters.Cast<object>().Append(_formatter).Append(_transmitter).OfType<IDisposable>())
        {
            plugin.Dispose();
        }
    }

    private T CreatePlugin<T>(string typeName)
    {
        return (T)IocManager.Instance.Resolve(_extensionsAssembliesManager.GetDynamicType(typeName));
    }

    private void SetErrorMode(bool inErrorMode)
    {
        if (_inErrorMode == inErrorMode)
        {
            return;
        }

        _inErrorMode = inErrorMode;
        OnTransmissionErrorStateChanged?.Invoke(this, new SubscriberManagerTransmissionErrorEventArgs { Id = Id, InErrorMode = inErrorMode });
    }
}
