/*
 * When the account's service package is affiliated, clears the account's mobile phone numbers
 * through the affiliated handler and then removes the account on the affiliated side. After a
 * successful removal, the account is freed in the available-accounts table if that table still
 * marks it as in use. Update is the only public entry point. The vendor id is looked up from the
 * account and is passed with it to both the availability check and the free call. If the account
 * has no row in that table, the removal is skipped entirely.
 */
using System;
using PostSharp.Patterns.Diagnostics;
using WeR.Infrastructure.Communication.Affiliated;
using WeR.Infrastructure.Interfaces.AdlEventModel.Extentions;
using WeR.Infrastructure.Interfaces.Panel;
using WeR.Infrastructure.Interfaces.ExternalParty.Communication.Affiliated;
using WeR.Infrastructure.Interfaces.Account;
using WeR.Infrastructure.Logging;
using WeR.Infrastructure.Logging.Entites;
using WeR.Infrastructure.Interfaces.Vendors;

namespace BL.PanelDetections.Alert
{
    public class AffiliatedDeleteAccountUpdater : IDeleteAccountUpdater
    {
        private readonly IAdlPanelHandler _adlPanelHandler;
        private readonly IAffiliatedHandler _affiliatedHandler;
        private readonly IDevicesDataManagerAdl _devicesDataManagerAdl;
        private readonly IAccountsDataAccess _accountsDataAccess;
        private readonly IVendorsDal _vendorsDal;
        private readonly Logger _logger = new Logger(typeof(AffiliatedDeleteAccountUpdater), WeRLogicalUnit.PanelDetectionBL);

        public AffiliatedDeleteAccountUpdater(IAdlPanelHandler adlPanelHandler,
            IAffiliatedHandler affiliatedHandler,
            IDevicesDataManagerAdl devicesDataManagerAdl,
            IAccountsDataAccess accountsDataAccess,
            IVendorsDal vendorsDal
            )
        {
            _adlPanelHandler = adlPanelHandler;
            _affiliatedHandler = affiliatedHandler;
            _devicesDataManagerAdl = devicesDataManagerAdl;
            _accountsDataAccess = accountsDataAccess;
            _vendorsDal = vendorsDal;
        }

        [Log]
        public void Update(String account)
        {
            // Accounts whose package is not affiliated return here with no handler or database
            // calls.
            if (_adlPanelHandler.ServicePackageIsAffiliated(account))
            {
                // Phone numbers are cleared before the account is removed, and this runs even if
                // the removal below later stops early.
                UpdateAffiliatedDeletePhoneNumberUsed(account);
                RemoveAccountFromAffiliatedAndDb(account);
            }
        }

        [Log]
        private void UpdateAffiliatedDeletePhoneNumberUsed(string account)
        {
            var requestParameters = new AffiliatedMobilePhoneNumberHandlerRequestParameters();
            // The request carries no new number, only the numbers currently stored for the account
            // as the old ones.
            requestParameters.MobilePhoneNumber = null;
            requestParameters.Account = account;
            requestParameters.OldMobilePhoneNumbersInLocalFormat = _devicesDataManagerAdl.GetMobilePhoneNumbersInLocalFormat(account);
            _affiliatedHandler.UpdateMobilePhoneNumber(requestParameters);
        }

        [Log]
        private void RemoveAccountFromAffiliatedAndDb(string account)
        {
            _logger.Info("RemoveAccountFromAffiliated", $"Starting free account process for account: {account}", null, null, string.Empty, account);
            var vendorId = _vendorsDal.GetVendorIdByAccountId(account);
            // The nullable result has three cases: null means there is no row for this vendor and
            // account, true means the row is free, and false means it is in use.
            var isAccountMarkedAsFreeInDb = _accountsDataAccess.IsAccountFreeInAvailableAccounts(vendorId, account);

            // A missing row stops the process before the affiliated removal is called, so nothing
            // is removed on either side.
            if (!isAccountMarkedAsFreeInDb.HasValue)
            {
                _logger.Info("RemoveAccountFromAffiliated", $"Account: {account} does not exist in available accounts table in DB", null, null, string.Empty, account);
                return;
            }

            _logger.Info("RemoveAccountFromAffiliated", $"Call removing account from affiliated: {account}", null, null, string.Empty, account);

            // Only a true result leads to a database change; a false result leaves the
            // available-accounts row as it was.
            var resultFromAffiliatedRemove = _affiliatedHandler.RemoveAccount(account);
            if (resultFromAffiliatedRemove)
            {

                _logger.Info("RemoveAccountFromAffiliated", $"Call free account from available accounts. Account: {account}; Vendor: {vendorId}", null, null, string.Empty, account, vendorId);
                // A row already marked free is only logged, not written again; only an in-use row
                // is passed to FreeFromAvailableAccounts.
                if (isAccountMarkedAsFreeInDb.Value)
                {
                    _logger.Info("RemoveAccountFromAffiliated", $"Account is free in DB. Account: {account}; Vendor: {vendorId}", null, null, string.Empty, account, vendorId);
                }
                else
                {
                    _logger.Info("RemoveAccountFromAffiliated", $"Account is in use in DB. Calling Calling free method. Account: {account}; Vendor: {vendorId}", null, null, string.Empty, account, vendorId);
                    _accountsDataAccess.FreeFromAvailableAccounts(vendorId, account);
                }
            }
        }
    }
}
