/*
 * Declares a disposable per-subscriber sender that checks whether a message should go to its
 * subscriber, sends it and returns the consumer's response. It is set up from a DTO through Init,
 * can be aborted, and raises an event when its transmission error state changes.
 */
using System;
using ServiceBroker.Infrastructure.Dto;
using ServiceBroker.Infrastructure.Interfaces.Payloads;
using WeR.Infrastructure.Communication.EventUploader;
// ReSharper disable InconsistentNaming
#pragma warning disable CS1591

namespace LORRITOR.EventUploader.Infrastructure.Interfaces
{
    public interface ISubscriberManager:IDisposable
    {
        int Id { get; } 
        bool ShouldSend(IEupSubscriberManagerInternalServerMessagePayload message);
        MessageConsumerResponse SendMessage(IEupSubscriberManagerInternalServerMessagePayload message);
        void Abort();
        void Init(EupSubscriberManagerDto subscriberManagerDto);
        event EventHandler<SubscriberManagerTransmissionErrorEventArgs> OnTransmissionErrorStateChanged;

    }
}
