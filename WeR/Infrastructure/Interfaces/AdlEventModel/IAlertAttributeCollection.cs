using System.Collections.Generic;
using WeR.Infrastructure.Interfaces.Alerts;

namespace WeR.Infrastructure.Interfaces.AdlEventModel
{
    /// <summary>
    /// The attributes of an alert, one key-value parameter each.
    /// </summary>
    public interface IAlertAttributeCollection : IList<INotificationParameter>
    {
        /// <summary> Replaces the attribute with the same key, or adds it. </summary>
        void AddOrUpdateAttribute(INotificationParameter attribute);

        /// <summary> Appends the attributes as they are. </summary>
        void AddRange(IAlertAttributeCollection attributes);
    }
}
