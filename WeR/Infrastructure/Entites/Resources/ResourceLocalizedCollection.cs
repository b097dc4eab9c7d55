using System.Collections.Generic;
using System.Linq;

namespace WeR.Infrastructure.Entites.Resources
{
    /// <summary>
    /// The texts of one kind of entity in one language.
    /// </summary>
    public class ResourceLocalizedCollection : List<ResourceLocalized>
    {
        /// <summary> Null when no text has the key. </summary>
        public ResourceLocalized GetResource(string key)
        {
            return this.FirstOrDefault(o => o.Key == key);
        }
    }
}
