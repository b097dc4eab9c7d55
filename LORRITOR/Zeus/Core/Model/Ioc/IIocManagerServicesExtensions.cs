using System;
using System.Collections.Generic;

namespace LORRITOR.Zeus.Core.Model.Ioc
{
    /// <summary>
    /// Resolve-only view over the container, taking runtime Type values rather than generic
    /// parameters, for callers that know the type only at runtime.
    /// </summary>
    public interface IIocManagerServicesExtensions
    {

        /// <summary> Gets an instance of given type. </summary>
        /// <param name="t">Type of the object to get.</param>
        /// <returns>The instance object.</returns>
        object Resolve(Type t);


        /// <summary> Gets all implementations of given type. </summary>
        /// <param name="t">Type of the objects to get.</param>
        /// <returns>Sequence of objects.</returns>
        IEnumerable<object> ResolveAll(Type t);
    }
}
