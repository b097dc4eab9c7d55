using System;
using System.Collections.Generic;

namespace LORRITOR.Zeus.Core.Model.Ioc
{
    /// <summary>
    /// Container abstraction; named overloads let several registrations of one interface coexist
    /// and be told apart.
    /// </summary>
    public interface IIocManager
    {
        /// <summary> Registers a given <paramref name="instance"/> into DI container. </summary>
        /// <typeparam name="TInterface"> The type of the interface. </typeparam>
        /// <param name="instance"> The instance. </param>
        void RegisterInstance<TInterface>(TInterface instance);

        /// <summary> Registers a given <paramref name="instance"/> into DI container. </summary>
        /// <typeparam name="TInterface"> The type of the interface. </typeparam>
        /// <param name="instance"> The instance. </param>
        /// <param name="name"> Name of the service. </param>
        void RegisterInstance<TInterface>(TInterface instance, string name);

        /// <summary> Registers given type to the DI container. </summary>
        /// <typeparam name="TFrom"> The type of the from. </typeparam>
        /// <typeparam name="TTo"> The type of to. </typeparam>
        /// <param name="lifetime"> The lifetime. </param>
        void RegisterType<TFrom, TTo>(IocRegistrationLifetime lifetime = IocRegistrationLifetime.Transient)
            where TFrom : class
            where TTo : class, TFrom;

        /// <summary> Registers  given type to the DI container. </summary>
        /// <typeparam name="TFrom"> The type of the from. </typeparam>
        /// <typeparam name="TTo"> The type of to. </typeparam>
        /// <param name="name"> The name. </param>
        /// <param name="lifetime"> The lifetime. </param>
        void RegisterType<TFrom, TTo>(string name, IocRegistrationLifetime lifetime = IocRegistrationLifetime.Transient)
            where TFrom : class
            where TTo : class, TFrom;

        /// <summary> Registers given type to the DI container. </summary>
        /// <param name="fromType"> Type of the from. </param>
        /// <param name="toType"> Type of to.</param>
        void RegisterType(Type fromType, Type toType);

        /// <summary> Registers given type to the DI container. </summary>
        /// <param name="fromType"> Type of the from. </param>
        /// <param name="toType"> Type to. </param>
        /// <param name="name"> The name. </param>
        void RegisterType(Type fromType, Type toType, string name);

        /// <summary> Gets an instance of given type. </summary>
        /// <typeparam name="T">Type of the object to get.</typeparam>
        /// <returns>The instance object.</returns>
        T Resolve<T>();

        /// <summary> Gets an instance of given type. </summary>
        /// <typeparam name="T"> Type of the object to get. </typeparam>
        /// <param name="name"> The name. </param>
        /// <returns> The instance object. </returns>
        T Resolve<T>(string name);

        /// <summary> Gets an instance of given type. </summary>
        /// <param name="t">Type of the object to get.</param>
        /// <returns>The instance object.</returns>
        object Resolve(Type t);

        /// <summary> Gets an instance of given type. </summary>
        /// <param name="t">Type of the object to get.</param>
        /// <param name="name">The name.</param>
        /// <returns>The instance object.</returns>
        object Resolve(Type t, string name);

        /// <summary> Gets all implementations of given type. </summary>
        /// <typeparam name="T">Type of the objects to get.</typeparam>
        /// <returns>Sequence of objects.</returns>
        IEnumerable<T> ResolveAll<T>();

        /// <summary> Create a child DI container. </summary>
        /// <returns> The new DI container. </returns>
        IIocManager CreateChildIocManager();

        /// <summary> Clears the DI container. </summary>
        void Clear();

        /// <summary>
        /// Returns the narrower resolve-only view defined in IIocManagerServicesExtensions.
        /// </summary>
        IIocManagerServicesExtensions GetServicesExtensionsIocManager();
    }
}
