/*
 * A list of notification parameters that keeps one entry per key: adding a parameter whose key is
 * already present replaces that entry where it stands, so entries stay in the order their keys
 * first arrived.
 */
using System;
using System.Collections.Generic;
using WeR.Infrastructure.Interfaces.AdlEventModel;
using WeR.Infrastructure.Interfaces.Alerts;

namespace BL.PanelDetections.Alert
{
    /// <summary>
    /// An alert's attributes, in the order they were added.
    /// </summary>
    [Serializable]
    public class AlertAttributeCollection : List<INotificationParameter>, IAlertAttributeCollection
    {
        public void AddOrUpdateAttribute(INotificationParameter attribute)
        {
            var index = FindIndex(o => o.Key == attribute.Key);
            if (index < 0)
            {
                Add(attribute);
            }
            else
            {
                this[index] = attribute;
            }
        }

        /// <summary>
        /// Appends every item of the other collection as it is, without going through
        /// AddOrUpdateAttribute, so a key already present is added a second time.
        /// </summary>
        public void AddRange(IAlertAttributeCollection attributes)
        {
            base.AddRange(attributes);
        }
    }
}
