using System;
using WeR.Infrastructure.Interfaces.AdlEventModel;

namespace WeR.Infrastructure.Interfaces.Panel
{
    /// <summary>
    /// Reads stored alerts and updates their location attributes.
    /// </summary>
    public interface IExistingEventsHandler
    {
        IExistingAlertAttributes GetExistingAlertMsgByRawId(Guid eventId);

        IExistingAlertAttributes GetExistingAlertMsgByAlsertId(int alertStatusId);

        bool UpdateLocationAttributes(Guid alertRawId, IAlertAttributeCollection alertAttributes);
    }
}
