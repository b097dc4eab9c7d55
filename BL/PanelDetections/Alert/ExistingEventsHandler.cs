/*
 * Passes lookups of stored alert attributes, by raw id or by alert status id, and location updates
 * straight through to the alerts data access layer given at construction.
 */
using System;
using WeR.Infrastructure.Interfaces.AdlEventModel;
using WeR.Infrastructure.Interfaces.Alerts;
using WeR.Infrastructure.Interfaces.Panel;

namespace BL.PanelDetections.Alert
{
    public class ExistingEventsHandler : IExistingEventsHandler
    {
        #region constructors
        private IAlertsDal _alertsDal;

        public ExistingEventsHandler(IAlertsDal alertsDal)
        {
            _alertsDal = alertsDal;
        }
        #endregion

        public IExistingAlertAttributes GetExistingAlertMsgByRawId(Guid eventId)
        {
            return _alertsDal.GetExistingAlertMsgByRawId(eventId);
        }
        
        public IExistingAlertAttributes GetExistingAlertMsgByAlsertId(int alertStatusId)
        {
            return _alertsDal.GetExistingAlertMsgByAlertId(alertStatusId);
        }

        public bool UpdateLocationAttributes(Guid alertRawId, IAlertAttributeCollection alertAttributes)
        {
            // Returns the data layer's result unchanged; EventLocationUpdater ignores it and
            // reports true whether or not this succeeds.
            return _alertsDal.UpdateLocationAttributes(alertRawId, alertAttributes);
        }
    }
}
