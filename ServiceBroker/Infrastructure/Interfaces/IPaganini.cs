/*
 * Declares the base contract for broker objects: setup from loading parameters, notifications when
 * the connection is blocked or unblocked, a cached flag, and disposal.
 */
using ServiceBroker.Infrastructure.Dto;
using System;

namespace ServiceBroker.Infrastructure.Interfaces
{
    public interface IPaganini : IDisposable
    {
        void Init(PaganiniLoadingParamters loadingParameters);
        event Action ConnectionBlocked;

        event Action ConnectionUnblocked;

        bool IsCached { get; }
    }
}
