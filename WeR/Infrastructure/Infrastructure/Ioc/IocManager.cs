/*
 * Wraps one Unity container behind IIocManager, and every register and resolve call forwards to
 * _container, so the manager adds no lookup of its own. The generic RegisterType overloads turn
 * IocRegistrationLifetime into a Unity lifetime manager, while the Type-based overloads leave the
 * lifetime to Unity's default. Instance owns a root container, and CreateChildIocManager and Clear
 * are the only other places a container is made.
 */
using System;
using System.Collections.Generic;
using LORRITOR.Zeus.Core.Model.Ioc;
using Unity;
using Unity.Lifetime;

namespace WeR.Infrastructure.Infrastructure.Ioc
{
    /// <summary>
    /// The process-wide container, over Unity; every part registers into it through its IContainerFactory.
    /// </summary>
    public class IocManager : IIocManager, IIocManagerServicesExtensions
    {
        /// <summary>
        /// Built once, when the type is first used. The constructor is private, so every other
        /// manager comes from CreateChildIocManager.
        /// </summary>
        public static IIocManager Instance { get; } = new IocManager(new UnityContainer());

        private IUnityContainer _container;

        private IocManager(IUnityContainer container)
        {
            _container = container;
        }

        public void RegisterInstance<TInterface>(TInterface instance)
        {
            _container.RegisterInstance(instance);
        }

        public void RegisterInstance<TInterface>(TInterface instance, string name)
        {
            // Unity takes the name before the instance, so the arguments are swapped on the way
            // through.
            _container.RegisterInstance(name, instance);
        }

        public void RegisterType<TFrom, TTo>(IocRegistrationLifetime lifetime = IocRegistrationLifetime.Transient)
            where TFrom : class
            where TTo : class, TFrom
        {
            _container.RegisterType<TFrom, TTo>(CreateLifetimeManager(lifetime));
        }

        public void RegisterType<TFrom, TTo>(string name, IocRegistrationLifetime lifetime = IocRegistrationLifetime.Transient)
            where TFrom : class
            where TTo : class, TFrom
        {
            _container.RegisterType<TFrom, TTo>(name, CreateLifetimeManager(lifetime));
        }

        public void RegisterType(Type fromType, Type toType)
        {
            _container.RegisterType(fromType, toType);
        }

        public void RegisterType(Type fromType, Type toType, string name)
        {
            _container.RegisterType(fromType, toType, name);
        }

        public T Resolve<T>()
        {
            return _container.Resolve<T>();
        }

        public T Resolve<T>(string name)
        {
            return _container.Resolve<T>(name);
        }

        public object Resolve(Type t)
        {
            return _container.Resolve(t);
        }

        public object Resolve(Type t, string name)
        {
            return _container.Resolve(t, name);
        }

        /// <summary> Unity hands out the named registrations of the type. </summary>
        public IEnumerable<T> ResolveAll<T>()
        {
            return _container.ResolveAll<T>();
        }

        public IEnumerable<object> ResolveAll(Type t)
        {
            return _container.ResolveAll(t);
        }

        public IIocManager CreateChildIocManager()
        {
            // A Unity child container falls back to its parent for registrations it lacks, so a
            // child can override without changing the parent.
            return new IocManager(_container.CreateChildContainer());
        }

        public void Clear()
        {
            // Disposing the container drops every earlier registration, so later resolves see only
            // what is registered afterwards. On a child manager the replacement is a new root, no
            // longer linked to its parent.
            _container.Dispose();
            _container = new UnityContainer();
        }

        public IIocManagerServicesExtensions GetServicesExtensionsIocManager()
        {
            return this;
        }

        private static ITypeLifetimeManager CreateLifetimeManager(IocRegistrationLifetime lifetime)
        {
            // Only Singleton gives one shared instance per container. Any other value falls to
            // transient, which builds a new object on each resolve.
            return lifetime == IocRegistrationLifetime.Singleton
                ? new ContainerControlledLifetimeManager()
                : new TransientLifetimeManager();
        }
    }
}
