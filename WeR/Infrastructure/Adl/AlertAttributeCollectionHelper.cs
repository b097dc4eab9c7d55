using System.Linq;
using WeR.Infrastructure.Enums;
using WeR.Infrastructure.Interfaces.AdlEventModel;

namespace WeR.Infrastructure.Adl
{
    /// <summary>
    /// Reads values from an alert's attributes.
    /// </summary>
    public static class AlertAttributeCollectionHelper
    {
        /// <returns>the value of the first attribute with the key, or the default when there is none</returns>
        public static string TryGetValueFromAttributeCollection(IAlertAttributeCollection attributes, AlertAttributeTypeEnum key, string defaultValue)
        {
            var attribute = attributes?.FirstOrDefault(o => o.Key == key);
            return attribute == null ? defaultValue : attribute.Value;
        }
    }
}
