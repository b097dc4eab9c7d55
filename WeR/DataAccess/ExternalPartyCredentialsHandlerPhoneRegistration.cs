/*
 * Issues a session token for an account. The account comes from the request, or from the panel
 * paired with the device's phone number when the request has none. A new GUID becomes the token,
 * and its expiry is the database's UTC time plus the configured number of days. The three injected
 * services supply the phone lookup, the lifetime setting and the clock.
 */
using System;
using WeR.Infrastructure.Exceptions;
using WeR.Infrastructure.Interfaces.Credentials.ExternalParty.PhoneRegistration;
using WeR.Infrastructure.Interfaces.Helpers;
using WeR.Infrastructure.Interfaces.Panel;
using WeR.Infrastructure.Interfaces.Settings.Adl;
using WeR.Infrastructure.JsonEntities;

namespace WeR.DataAccess
{
    /// <summary>
    /// Opens a session of the account (UserSessionTokenTbl) that lasts the session-token lifetime of
    /// the ADL settings.
    /// </summary>
    public class ExternalPartyCredentialsHandlerPhoneRegistration : DataAccessBase, IExternalPartyCredentialsHandlerPhoneRegistration
    {
        private readonly IDevicesDataManagerAdl _devicesDataManager;
        private readonly IAdlSettingsHandler _adlSettingsHandler;
        private readonly IDateTimeProviderDataAccess _dateTimeProviderDataAccess;

        public ExternalPartyCredentialsHandlerPhoneRegistration(IDevicesDataManagerAdl devicesDataManager, IAdlSettingsHandler adlSettingsHandler, IDateTimeProviderDataAccess dateTimeProviderDataAccess)
        {
            _devicesDataManager = devicesDataManager;
            _adlSettingsHandler = adlSettingsHandler;
            _dateTimeProviderDataAccess = dateTimeProviderDataAccess;
        }

        public ExternalPartyCredentialsHandlerOutputParametersPhoneRegistrationDto Authenticate(ExternalPartyCredentialsHandlerInputParametersPhoneRegistrationDto parameters)
        {
            // Only a null Account triggers the phone lookup. An empty or blank Account skips it
            // and then fails the check below.
            var account = parameters.Account ?? _devicesDataManager.GetAccountNumberByMobilePhone(parameters.Device.MobilePhoneNumber);
            if (string.IsNullOrWhiteSpace(account))
            {
                throw new BaseServerException("No account is paired with the device") { Response = ResponseCode.NonExistingAccount };
            }

            var token = Guid.NewGuid().ToString();
            // The expiry is taken from the database clock, not the local one. For example, a
            // database time of 10:00 UTC with a 30-day setting expires at 10:00 UTC thirty days
            // later.
            ExecuteNonQuery("INSERT INTO UserSessionTokenTbl (Token, Account, ExpirationTime) VALUES (@token, @account, @expirationTime)",
                ("@token", token), ("@account", account),
                ("@expirationTime", _dateTimeProviderDataAccess.GetDbUtcTime().AddDays(_adlSettingsHandler.GetSessionTokenExpirationDays())));
            return new ExternalPartyCredentialsHandlerOutputParametersPhoneRegistrationDto { Token = token };
        }
    }
}
