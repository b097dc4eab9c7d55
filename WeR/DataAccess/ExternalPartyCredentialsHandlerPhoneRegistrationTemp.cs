/*
 * Issues a short-lived token for a phone-number registration. The token row is tied to the
 * registration Id rather than an account, and it expires the vendor's TempTokenExpirationMinutes
 * after the database's current UTC time.
 */
using System;
using WeR.Infrastructure.Interfaces.Credentials.ExternalParty.PhoneRegistration;
using WeR.Infrastructure.Interfaces.Helpers;
using WeR.Infrastructure.Interfaces.Vendors;

namespace WeR.DataAccess
{
    /// <summary>
    /// Opens a session of a phone's registration (UserSessionTokenTbl) that lasts the vendor's
    /// temporary-token lifetime.
    /// </summary>
    public class ExternalPartyCredentialsHandlerPhoneRegistrationTemp : DataAccessBase, IExternalPartyCredentialsHandlerPhoneRegistrationTemp
    {
        private readonly IVendorsDal _vendorsDal;
        private readonly IDateTimeProviderDataAccess _dateTimeProviderDataAccess;

        public ExternalPartyCredentialsHandlerPhoneRegistrationTemp(IVendorsDal vendorsDal, IDateTimeProviderDataAccess dateTimeProviderDataAccess)
        {
            _vendorsDal = vendorsDal;
            _dateTimeProviderDataAccess = dateTimeProviderDataAccess;
        }

        public ExternalPartyCredentialsHandlerOutputParametersPhoneRegistrationDto Authenticate(ExternalPartyCredentialsHandlerInputParametersPhoneRegistrationTempDto parameters)
        {
            var registration = parameters.PhoneNumberRegistrationData;
            // The lifetime is read from the registration's vendor on every call. For example, 15
            // minutes at a database time of 10:00 UTC gives an expiry of 10:15 UTC.
            var expirationMinutes = _vendorsDal.GetVendorSettings(registration.VendorId).PhoneRegistrationSettings.TempTokenExpirationMinutes;
            // A fresh GUID is made on each call, so repeated calls insert separate rows, each with
            // its own expiry.
            var token = Guid.NewGuid().ToString();
            ExecuteNonQuery("INSERT INTO UserSessionTokenTbl (Token, PhoneNumberRegistrationId, ExpirationTime) VALUES (@token, @phoneNumberRegistrationId, @expirationTime)",
                ("@token", token), ("@phoneNumberRegistrationId", registration.Id),
                ("@expirationTime", _dateTimeProviderDataAccess.GetDbUtcTime().AddMinutes(expirationMinutes)));
            return new ExternalPartyCredentialsHandlerOutputParametersPhoneRegistrationDto { Token = token };
        }
    }
}
