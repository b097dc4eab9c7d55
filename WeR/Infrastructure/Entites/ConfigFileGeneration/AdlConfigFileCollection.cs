using System.Collections.Generic;

namespace WeR.Infrastructure.Entites.ConfigFileGeneration
{
    /// <summary>
    /// The entities of one section of a configuration file.
    /// </summary>
    public class AdlConfigFileCollection<T> : List<T> where T : class
    {
        public void AddIfNotNull(T item)
        {
            if (item != null)
            {
                Add(item);
            }
        }

        public void AddIfNotNull(IEnumerable<T> items)
        {
            if (items != null)
            {
                AddRange(items);
            }
        }
    }
}
