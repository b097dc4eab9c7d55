/*
 * Pushes a panel's time zone to the panel as one step of a batch. The time zone comes from the
 * time zone event handler by panel id, and the change interval comes from the vendor's settings.
 * The resident's stored time zone is updated through the panels data manager, and then the change
 * is sent to the panel over its preferred channel. The status of that call is written into the
 * batch result item.
 */
using System;
using WeR.Infrastructure.Entites;
using WeR.Infrastructure.Interfaces.TimeZone;
using WeR.Infrastructure.Interfaces.Panel;
using WeR.Infrastructure.Interfaces.Api;
using WeR.Infrastructure.Interfaces.Panel.BatchCommandHandler;
using WeR.Infrastructure.Interfaces.Vendors;

namespace BL.Settings.PanelCommandManager.BatchCommandHandler
{
    public class PanelCommandManagerStateHandlerCommandSpecificModifyPanelTimeZoneData : PanelCommandManagerStateHandlerCommandSpecific,
                                                                                          IPanelCommandManagerStateHandlerCommandSpecificModifyPanelTimeZoneData
    {
        private readonly ITimeZoneEventHandler _timeZoneEventHandler;
        private readonly IPanelsDataManagerAdl _dalDataManagerAdl;
        private readonly IVendorsDal _vendorsDal;

        public PanelCommandManagerStateHandlerCommandSpecificModifyPanelTimeZoneData(ITimeZoneEventHandler timeZoneEventHandler, IPanelsDataManagerAdl dalDataManagerAdl, IVendorsDal vendorsDal)
        {
            _timeZoneEventHandler = timeZoneEventHandler;
            _dalDataManagerAdl = dalDataManagerAdl;
            _vendorsDal = vendorsDal;
        }
        /// <summary>
        /// Internal handling of command specific
        /// </summary>
        /// <param name="panelData"></param>
        /// <param name="result"></param>
        /// <param name="commandsExecutor"></param>
        protected override void HandleInternal(IBatchPanelData panelData, IPanelCommandManagerStateHandleResultItemCommand result, IFacadeCommandsExecutor commandsExecutor)
        {
            // The returned time zone gives both the Id stored for the resident and the object sent
            // to the panel.
            var timeZone = _timeZoneEventHandler.GetPanelTimeZoneService(panelData.PanelId);

            // Get time zone change interval
            int changeInterval = 0;
            // The vendor's interval replaces the 0 above and is passed unchanged to
            // PanelTimeZoneSet.
            changeInterval = _vendorsDal.GetVendorSettings(panelData.VendorId).PanelTimeZoneChangeInterval;

            // Get panel's account number
            var accountNumber = panelData.AccountNumber;

            // Set resident timezone
            _dalDataManagerAdl.SetResidentTimeZone(accountNumber, timeZone.Id);

            // Get panel's communication channel type
            string newAccountNumberResult; 
            // This must run before PanelTimeZoneSet, because it yields the channel and, through
            // the out parameter, the account number that call uses. The resident time zone is
            // already stored by this point, whatever the panel call returns.
            var communicationType = commandsExecutor.GetPanelPreferedSendingMethod(Convert.ToInt32(accountNumber), out newAccountNumberResult);

            // Call API for panel timezone change
            var apiCommandResult = commandsExecutor.PanelTimeZoneSet(timeZone, accountNumber, changeInterval, newAccountNumberResult, communicationType);

            // Process result
            result.ResultStatusFromResult(apiCommandResult);
        }
    }
}
