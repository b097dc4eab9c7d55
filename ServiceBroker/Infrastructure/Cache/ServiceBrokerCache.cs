/*
 * Keeps one shared, lazily created broker connection object per logic unit and broker role, and
 * passes connection block and unblock signals on to listeners and cached consumers. Every lookup
 * builds a key from the logic unit id and the role name, then goes through GetInternal.
 * GetInternal returns the cached object or creates one from the IoC container, attaches the block
 * handlers and initialises it with loading parameters. Those parameters are either passed in or
 * read from the broker configuration. Objects are stored only when they report IsCached.
 * OnServiceStop detaches the handlers, disposes every stored object and empties the store.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using WeR.Infrastructure.Infrastructure.Ioc;
using ServiceBroker.Infrastructure.Configuration;
using ServiceBroker.Infrastructure.Dto;
using ServiceBroker.Infrastructure.Interfaces;
using ServiceBroker.Infrastructure.Interfaces.Managment;

namespace ServiceBroker.Infrastructure.Cache
{
    public class ServiceBrokerCache : IServiceBrokerCache
    {
        /// <summary>
        /// Static, so every instance of this class serialises its lookups and creations on the same
        /// lock.
        /// </summary>
        private static readonly object LockCache = new object();

        public static readonly ServiceBrokerCache Instance = new ServiceBrokerCache();

        public event Action ConnectionBlocked;
        public event Action ConnectionUnblocked;

        private readonly PublisherUsageCounter _publisherUsageCounter = new PublisherUsageCounter();
        private readonly ServiceBrokerCacheContainer _brokerCacheContainer = new ServiceBrokerCacheContainer();

        #region public methods

        /// <summary>
        /// Loading parameters are built from the configuration item on every call, even when a
        /// cached object is returned and they go unused.
        /// </summary>
        public T Get<T>(ServiceBrokerConfigurationItem serviceBrokerConfigurationItem) where T : class, IPaganiniConsumer
        {
            var serviceBrokerTypeString = serviceBrokerConfigurationItem.ServiceBrokerType.ToString();
            var key = new ServiceBrokerCacheKey(serviceBrokerConfigurationItem.LogicUnitId, serviceBrokerTypeString);
            var loadingParameters = serviceBrokerConfigurationItem.ToLoaderParameters();

            return GetInternal<T>(serviceBrokerConfigurationItem.LogicUnitId, serviceBrokerConfigurationItem.ServiceBrokerType, key, loadingParameters);
        }

        public IPaganiniPublisherProxy GetPublisherProxy(string logicUnitId)
        {
            var publisher = Get<IPaganiniPublisher>(logicUnitId, ServiceBrokerConfigurationBrokerTypeEnum.Publisher);
            return GetPublisherProxyFromPublisher(publisher);
        }

        public IPaganiniPublisherProxy GetPublisherProxy(string logicUnitId, PaganiniLoadingParamters loadingParameters)
        {
            var serviceBrokerType = ServiceBrokerConfigurationBrokerTypeEnum.Publisher;
            var publisher = Get<IPaganiniPublisher>(logicUnitId, serviceBrokerType.ToString(), loadingParameters);
            return GetPublisherProxyFromPublisher(publisher);
        }

        /// <summary>
        /// Each call resolves a new proxy from the IoC container that wraps the given publisher, so
        /// several proxies can share one cached publisher.
        /// </summary>
        private IPaganiniPublisherProxy GetPublisherProxyFromPublisher(IPaganiniPublisher publisher)
        {
            var paganiniPublisherProxyManaged = IocManager.Instance.Resolve<IPaganiniPublisherProxyManaged>();
            paganiniPublisherProxyManaged.SetPublisher(publisher, SetUsageCounter);
            return paganiniPublisherProxyManaged;
        }

        private void SetUsageCounter(IPaganiniPublisher publisher, bool inUse)
        {
        }

        public T Get<T>(string logicUnitId, ServiceBrokerConfigurationBrokerTypeEnum serviceBrokerType) where T : class, IPaganini
        {
            var key = new ServiceBrokerCacheKey(logicUnitId, serviceBrokerType.ToString());
            return GetInternal<T>(logicUnitId, serviceBrokerType, key);
        }

        public void Remove(string logicUnitId, ServiceBrokerConfigurationBrokerTypeEnum serviceBrokerType)
        {
            var key = new ServiceBrokerCacheKey(logicUnitId, serviceBrokerType.ToString());
            _brokerCacheContainer.Remove(key);
        }

        public IPaganiniConsumer GetConsumer(string logicUnitId, PaganiniLoadingParamters loadingParameters)
        {
            var serviceBrokerType = ServiceBrokerConfigurationBrokerTypeEnum.Subscriber;
            var key = new ServiceBrokerCacheKey(logicUnitId, serviceBrokerType.ToString());
            return GetInternal<IPaganiniConsumer>(logicUnitId, serviceBrokerType, key, loadingParameters);
        }

        /// <summary>
        /// Takes the role as a string and converts it back to the enum, so that configuration can
        /// be read on a cache miss.
        /// </summary>
        private T Get<T>(string logicUnitId, string serviceBrokerType, PaganiniLoadingParamters loadingParameters) where T : class, IPaganini
        {
            var key = new ServiceBrokerCacheKey(logicUnitId, serviceBrokerType);
            return GetInternal<T>(logicUnitId, serviceBrokerType.ServiceBrokerTypeEnumFromString(), key, loadingParameters);
        }

        /// <summary>
        /// Hands RegisterToBlockedEvents to the container, which calls it with false on each stored
        /// object before disposing it.
        /// </summary>
        public void OnServiceStop()
        {
            _brokerCacheContainer.OnStop(RegisterToBlockedEvents);
        }

        #endregion public methods

        #region private members

        /// <summary>
        /// The check, the creation and the insertion all happen under LockCache. Two threads asking
        /// for the same key therefore cannot both build and store an object. The cost is that a
        /// slow Init blocks every other lookup until it finishes.
        /// </summary>
        private T GetInternal<T>(string logicUnitId, ServiceBrokerConfigurationBrokerTypeEnum serviceBrokerType, ServiceBrokerCacheKey key, PaganiniLoadingParamters loadingParameters = null) where T : class, IPaganini
        {
            T retT;

            lock (LockCache)
            {
                retT = _brokerCacheContainer.Get<T>(key);
                if (retT != null)
                {
                    return retT;
                }

                // Configuration is read only on a miss with no caller-supplied parameters. A hit
                // never touches configuration.
                if (loadingParameters == null)
                {
                    loadingParameters = GetPaganiniLoadingParametersFromConfiguration(logicUnitId, serviceBrokerType);
                }

                var newItem = GetNewPaganini<T>(loadingParameters);
                // An object that reports IsCached as false is still subscribed to the block
                // events, but it is handed back without being stored. The next call builds another
                // one.
                if (newItem.IsCached)
                {
                    _brokerCacheContainer.Add(key, newItem);
                }
                retT = newItem;
            }

            return retT;
        }

        private PaganiniLoadingParamters GetPaganiniLoadingParametersFromConfiguration(string logicUnitId, ServiceBrokerConfigurationBrokerTypeEnum serviceBrokerType)
        {
            return GetServiceBrokerConfiguration(logicUnitId, serviceBrokerType).ToLoaderParameters();
        }

        private ServiceBrokerConfigurationItem GetServiceBrokerConfiguration(string logicUnitId, ServiceBrokerConfigurationBrokerTypeEnum serviceBrokerType)
        {
            return ServiceBrokerConfigurationLoader.GetServiceBrokerConfigurationCollection().GetByItemBy(logicUnitId, serviceBrokerType);
        }

        private T GetNewPaganini<T>(PaganiniLoadingParamters loaderParameters) where T : class, IPaganini
        {
            var paganini = IocManager.Instance.Resolve<T>();
            // Handlers are attached before Init, so a block raised during initialisation already
            // reaches HandleBlocked.
            RegisterToBlockedEvents(paganini, true);
            paganini.Init(loaderParameters);
            return paganini;
        }

        /// <summary>
        /// Called with true, it first detaches both handlers so that repeated registration leaves
        /// exactly one subscription of each. Removing a handler that was never attached does
        /// nothing.
        /// </summary>
        private void RegisterToBlockedEvents(IPaganini paganini, bool register)
        {
            if (register)
            {
                RegisterToBlockedEvents(paganini, false);
                paganini.ConnectionBlocked += HandleBlocked;
                paganini.ConnectionUnblocked += HandleUnblocked;
            }
            else
            {
                paganini.ConnectionBlocked -= HandleBlocked;
                paganini.ConnectionUnblocked -= HandleUnblocked;
            }
        }

        private void HandleBlocked()
        {
            // Copying the delegate to a local keeps a listener that unsubscribes between the null
            // check and the call from causing a null invocation.
            var connectionBlocked = ConnectionBlocked;
            if (connectionBlocked != null)
            {
                connectionBlocked();
            }

            // Consumers returns a list copied under the container lock, so the loop runs over a
            // snapshot and not the live dictionary.
            foreach (var iPaganiniConsumer in _brokerCacheContainer.Consumers.OfType<IServiceBrokerBlock>())
            {
                iPaganiniConsumer.BlockConnection();
            }
        }

        private void HandleUnblocked()
        {
            var connectionUnblocked = ConnectionUnblocked;
            if (connectionUnblocked != null)
            {
                connectionUnblocked();
            }

            foreach (var iPaganiniConsumer in _brokerCacheContainer.Consumers.OfType<IServiceBrokerBlock>())
            {
                iPaganiniConsumer.UnblockConnection();
            }
        }

        /// <summary>
        /// The static Lock wraps each operation so that the check and the read in Get, and the
        /// check and the remove in Remove, happen as one step.
        /// </summary>
        private class ServiceBrokerCacheContainer
        {
            private static readonly object Lock = new object();

            private readonly ConcurrentDictionary<ServiceBrokerCacheKey, IPaganini> _paganinis = new ConcurrentDictionary<ServiceBrokerCacheKey, IPaganini>();

            public void Add(ServiceBrokerCacheKey key, IPaganini value)
            {
                lock (Lock)
                {
                    // The update factory returns the value already stored. A second Add for a key
                    // that is present therefore leaves the first object in place and drops the new
                    // one.
                    _paganinis.AddOrUpdate(key, value, (k, v) => v); // the only reason of this is to not add multiple values for the same key
                }
            }

            /// <summary>
            /// Returns null both when the key is absent and when the stored object is not a T,
            /// because of the as cast. In either case GetInternal goes on to build a new object.
            /// </summary>
            public T Get<T>(ServiceBrokerCacheKey key) where T : class, IPaganini
            {
                lock (Lock)
                {
                    if (!_paganinis.ContainsKey(key))
                    {
                        return null;
                    }

                    return _paganinis[key] as T;
                }
            }
            public void Remove(ServiceBrokerCacheKey key)
            {
                lock (Lock)
                {
                    if (_paganinis.ContainsKey(key))
                    {
                        IPaganini paganini;
                        _paganinis.TryRemove(key, out paganini);
                    }
                }

            }

            /// <summary>
            /// Each stored object is detached through removeActions and then disposed, and only
            /// then is the dictionary cleared. An exception from Dispose would leave the dictionary
            /// uncleared.
            /// </summary>
            public void OnStop(Action<IPaganini, bool> removeActions)
            {
                lock (Lock)
                {
                    foreach (var paganini in _paganinis)
                    {
                        if (removeActions != null)
                        {
                            removeActions(paganini.Value, false);
                        }
                        paganini.Value.Dispose();
                    }

                    _paganinis.Clear();
                }
            }

            public List<IPaganiniConsumer> Consumers
            {
                get
                {
                    lock (Lock)
                    {
                        return _paganinis == null ? new List<IPaganiniConsumer>() : _paganinis.Values.OfType<IPaganiniConsumer>().ToList();
                    }
                }
            }

        }

        /// <summary>
        /// Keys compare by value, so two keys built separately from the same id and role find the
        /// same entry. For example, ("LU1", "Publisher") matches another ("LU1", "Publisher") but
        /// not ("LU1", "Subscriber").
        /// </summary>
        private class ServiceBrokerCacheKey
        {
            private bool Equals(ServiceBrokerCacheKey other)
            {
                return LogicUnitId == other.LogicUnitId && ServiceBrokerType == other.ServiceBrokerType;
            }

            public override bool Equals(object obj)
            {
                if (ReferenceEquals(null, obj))
                    return false;
                if (ReferenceEquals(this, obj))
                    return true;
                // The exact runtime type must match, so a derived key type never equals this one.
                if (obj.GetType() != GetType())
                    return false;
                return Equals((ServiceBrokerCacheKey)obj);
            }

            public override int GetHashCode()
            {
                unchecked
                {
                    // A null part counts as hash 0. The id hash is multiplied by 397 before the
                    // XOR, so swapping the two strings usually gives a different hash. Unchecked
                    // lets the multiplication wrap instead of throwing on overflow.
                    return ((LogicUnitId != null ? LogicUnitId.GetHashCode() : 0) * 397) ^ (ServiceBrokerType != null ? ServiceBrokerType.GetHashCode() : 0);
                }
            }

            public ServiceBrokerCacheKey(string logicUnitId, string serviceBrokerType)
            {
                LogicUnitId = logicUnitId;
                ServiceBrokerType = serviceBrokerType;
            }

            private string LogicUnitId { get; set; }
            private string ServiceBrokerType { get; set; }
        }

        #endregion private members
    }
}
