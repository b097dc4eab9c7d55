/*
 * Decides whether an incoming alert's location should replace the one stored for the same alert.
 * It compares the LocationIssuedAt attribute of the new message with that of the existing
 * attributes. When the new one is later, it passes the new attribute collection to the events
 * handler resolved from the IoC container.
 */
using System;
using WeR.Infrastructure.Adl;
using WeR.Infrastructure.Enums;
using WeR.Infrastructure.Infrastructure.Ioc;
using WeR.Infrastructure.Interfaces.AdlEventModel;
using WeR.Infrastructure.Interfaces.AdlEventModel.Extentions;
using WeR.Infrastructure.Interfaces.Panel;

namespace BL.PanelDetections.Alert
{
    public class EventLocationUpdater : IExistingEventUpdater
    {
        private readonly IExistingEventsHandler _eventsHandler = IocManager.Instance.Resolve<IExistingEventsHandler>();

        public bool Update(IAlertMsg newAlertMsg, IExistingAlertAttributes existingAlertAttributes)
        {
            if (newAlertMsg.AlertAttributes != null && newAlertMsg.AlertAttributes.Count > 0)
            {
                string locationIssuedAt = AlertAttributeCollectionHelper.TryGetValueFromAttributeCollection(newAlertMsg.AlertAttributes, AlertAttributeTypeEnum.LocationIssuedAt,"");
                if (!string.IsNullOrEmpty(locationIssuedAt))
                {
                    // DateTime.Parse throws on a value it cannot read, unlike the TryParse used
                    // for the stored date.
                    DateTime maybeNewIssueDate = DateTime.Parse(locationIssuedAt);
                    
                    string existingLocationIssuedAt = AlertAttributeCollectionHelper.TryGetValueFromAttributeCollection(existingAlertAttributes.AlertAttributes, AlertAttributeTypeEnum.LocationIssuedAt, "");
                    // Updates when nothing is stored yet or the new time is strictly later: 10:05
                    // beats a stored 10:00, an equal 10:00 does not, and an unreadable stored date
                    // blocks the update.
                    if (string.IsNullOrEmpty(existingLocationIssuedAt) ||
                        DateTime.TryParse(existingLocationIssuedAt, out DateTime existingIssueDate) && maybeNewIssueDate > existingIssueDate)
                    {
                        _eventsHandler.UpdateLocationAttributes(newAlertMsg.AlertRawId, newAlertMsg.AlertAttributes);
                        return true;
                    }
                }
            }

            // Reached when there are no attributes, no LocationIssuedAt value, or a time no later
            // than the stored one.
            return false;
        }
    }
}
