/*
 * Gives typed enumeration over a configuration collection whose elements are all created as T.
 */
using System.Collections.Generic;
using System.Configuration;

namespace WeR.Infrastructure.Configuration
{
    /// <summary>
    /// A configuration collection of one element type, enumerable as that type.
    /// </summary>
    public class GenericConfigurationElementCollection<T> : ConfigurationElementCollection, IEnumerable<T>
        where T : ConfigurationElement, new()
    {
        protected override ConfigurationElement CreateNewElement()
        {
            return new T();
        }

        protected override object GetElementKey(ConfigurationElement element)
        {
            // Each element is its own key.
            return element;
        }

        /// <summary>
        /// The new method hides the base's untyped enumerator and serves IEnumerable&lt;T&gt;. It
        /// walks the base enumerator and casts each element to T.
        /// </summary>
        public new IEnumerator<T> GetEnumerator()
        {
            var enumerator = base.GetEnumerator();
            while (enumerator.MoveNext())
            {
                yield return (T)enumerator.Current;
            }
        }
    }
}
