/*
 * Checks a PIN code sent to a mobile phone for a vendor and exchanges it for an authentication
 * token. It also wraps the steps that create, store and list those PIN codes.
 * HandleRegistrationWithCode can only succeed after SavePinCodeToDB has stored a row for the same
 * vendor and phone. The newest stored attempt must exist, be unused, match the PIN and not be
 * expired. If the phone maps to an account, the persistent credentials handler issues the token;
 * otherwise the temporary handler does. Every public method passes exceptions on to the caller
 * unchanged.
 */
using PostSharp.Patterns.Diagnostics;
using System;
using System.Collections.Generic;
using System.Linq;
using WeR.Infrastructure.Exceptions;
using WeR.Infrastructure.Infrastructure.Ioc;
using WeR.Infrastructure.Interfaces.Api;
using WeR.Infrastructure.Interfaces.Credentials.ExternalParty.PhoneRegistration;
using WeR.Infrastructure.Interfaces.Device;
using WeR.Infrastructure.Interfaces.Helpers;
using WeR.Infrastructure.Interfaces.Notification;
using WeR.Infrastructure.Interfaces.Panel;
using WeR.Infrastructure.Interfaces.TempToken;
using WeR.Infrastructure.Interfaces.Vendors;
using WeR.Infrastructure.JsonEntities;

namespace BL.Settings.TempToken
{
    public class PhoneNumberRegistrationHandler : IPhoneNumberRegistrationHandler
    {
        private readonly IPhoneNumberRegistrationDataAccess _registrationDataAccess;
        /// <summary>
        /// Supplies vendor settings that hold the PIN retry limit and lifetime used during
        /// verification.
        /// </summary>
        private readonly IVendorsDal _vendorsDal;
        private readonly IDateTimeProvider _dateTimeProvider;
        private readonly IADLUserDataAccess _adlUserDataAccess;
        private readonly ITempTokenHandler _tempTokenHandler;

        /// <summary>
        /// Issues temporary tokens for phones that do not map to any account yet.
        /// </summary>
        private readonly IExternalPartyCredentialsHandlerPhoneRegistrationTemp
            _credentialsHandlerPhoneRegistrationTemp;

        /// <summary>
        /// Issues persistent tokens, keyed either by account or by paired device.
        /// </summary>
        private readonly IExternalPartyCredentialsHandlerPhoneRegistration
            _credentialsHandlerPhoneRegistration;

        /// <summary>
        /// Maps a mobile phone to an account number, which decides between a persistent and a
        /// temporary token.
        /// </summary>
        private readonly IDevicesDataManagerAdl _devicesDataManager;
        private readonly IPanelsDataManagerAdl _panelsDataManager;

        public PhoneNumberRegistrationHandler(
            IPhoneNumberRegistrationDataAccess registrationDataAccess,
            IVendorsDal vendorsDal,
            IDateTimeProvider dateTimeProvider,
            IADLUserDataAccess adlUserDataAccess,
            IExternalPartyCredentialsHandlerPhoneRegistrationTemp credentialsHandlerPhoneRegistrationTemp,
            IExternalPartyCredentialsHandlerPhoneRegistration credentialsHandlerPhoneRegistration,
            IDevicesDataManagerAdl devicesDataManager,
            IPanelsDataManagerAdl panelsDataManager,
            ITempTokenHandler tempTokenHandler)
        {
            _registrationDataAccess = registrationDataAccess;
            _vendorsDal = vendorsDal;
            _dateTimeProvider = dateTimeProvider;
            _adlUserDataAccess = adlUserDataAccess;
            _credentialsHandlerPhoneRegistrationTemp = credentialsHandlerPhoneRegistrationTemp;
            _tempTokenHandler = tempTokenHandler;
            _credentialsHandlerPhoneRegistration = credentialsHandlerPhoneRegistration;
            _devicesDataManager = devicesDataManager;
            _panelsDataManager = panelsDataManager;
        }

        [Aspects.ExecutionTimeLogAspect]
        [Log(AttributeExclude = true)]
        public IPhoneNumberRegistrationWithCodeResult HandleRegistrationWithCode(int vendorId, MobilePhoneNumberDto mobilePhone, string pinCode)
        {
            try
            {
                // Only the attempt with the latest TempToken.IssueTime is checked, so an older PIN
                // for the same phone is never accepted once a newer one exists. An empty list
                // gives null from FirstOrDefault, which is handled next.
                IPhoneNumberRegistrationAttemptData
                    registerPhoneAttemptData = _registrationDataAccess
                        .GetAllRegistrationsByPhoneNumbersRows(vendorId, mobilePhone)
                        .OrderByDescending(o => o.TempToken.IssueTime)
                        .FirstOrDefault();
                if (registerPhoneAttemptData == null)
                {
                    throw new BaseServerException("Data not found by parameters")
                    {
                        Response = ResponseCode.ServerError_PhoneRegistrationNotFoundByNumber
                    };
                }
                // IsUsed is set at the end of a successful call, so each PIN can be exchanged for
                // a token at most once.
                if (registerPhoneAttemptData.IsUsed)
                {
                    throw new BaseServerException("PinCode is used")
                    {
                        Response = ResponseCode.ServerError_PhoneRegistrationPinCodeIsUsed
                    };
                }

                var vendorSettings = _vendorsDal.GetVendorSettings(vendorId);

                // The PIN must match the stored token exactly, using ordinary case-sensitive
                // string equality.
                if (registerPhoneAttemptData.TempToken.Token != pinCode)
                {
                    // The flag uses the retry count stored before this attempt. For example, with
                    // a limit of 3, a stored count of 2 gives false and a stored count of 3 gives
                    // true.
                    bool hasReachedMaxRetries = registerPhoneAttemptData.RetryCount >= vendorSettings.PhoneRegistrationSettings.PinCodeMaximumRetriesAllowed;
                    _registrationDataAccess.UpdatePinCodeRetryCounter(registerPhoneAttemptData.Id, hasReachedMaxRetries);
                    // A wrong PIN and an unknown number get the same message, and the response
                    // code only changes once the retry limit is reached.
                    throw new BaseServerException("Data not found by parameters")
                    {
                        Response = hasReachedMaxRetries ? ResponseCode.ServerError_PhoneRegistrationMaxRetriesReached : ResponseCode.ServerError_PhoneRegistrationNotFoundByNumber
                    };
                }

                int pinCodeExpirationMinutes = vendorSettings.PhoneRegistrationSettings.PinCodeExpireInMinutes;

                DateTime currentDateTime = _dateTimeProvider
                    .Get().Value;
                DateTime pinCodeIssueTime = registerPhoneAttemptData.TempToken.IssueTime;

                // The PIN is accepted strictly before issue time plus the lifetime. For example, a
                // PIN issued at 10:00 with a 5-minute lifetime still works at 10:04:59 but is
                // rejected at exactly 10:05.
                if (pinCodeIssueTime.AddMinutes(pinCodeExpirationMinutes) <=
                    currentDateTime)
                {
                    throw new BaseServerException($"PinCode expired after {pinCodeExpirationMinutes} Minutes")
                    {
                        Response = ResponseCode.ServerError_PhoneRegistrationPinCodeIsUsed
                    };
                }

                // The result object is resolved from the IoC container rather than created
                // directly, so its concrete type comes from the container registration.
                var result = IocManager.Instance
                    .Resolve<IPhoneNumberRegistrationWithCodeResult>();
                // Check if this mobile number is paired to an account
                var account = _devicesDataManager.GetAccountNumberByMobilePhone(mobilePhone);
                // A blank or null account means the phone is not paired, which leads to the
                // temporary-token branch.
                if (!string.IsNullOrWhiteSpace(account))
                {
                    var authenticationResult = HandlePhoneRegistrationAuthentication(account);
                    result.IsTempToken = false;
                    result.Token = authenticationResult.Token;
                }
                else
                {
                    // The temporary credential is built from the matched registration attempt
                    // itself, because there is no account to authenticate.
                    var parametersTemp =
                        new ExternalPartyCredentialsHandlerInputParametersPhoneRegistrationTempDto
                        {
                            PhoneNumberRegistrationData = registerPhoneAttemptData
                        };
                    var authenticationResult =
                        _credentialsHandlerPhoneRegistrationTemp.Authenticate(parametersTemp);
                    result.IsTempToken = true;
                    result.Token = authenticationResult.Token;
                }

                // The PIN is marked used only after a token was obtained. If authentication
                // throws, this line is skipped and the PIN can be submitted again.
                _registrationDataAccess.SetPinCodeIsUsed(registerPhoneAttemptData.Id);

                return result;
            }
            catch
            {
                // A bare throw re-raises the exception with its stack trace intact; nothing is
                // logged or translated here.
                throw;
            }
        }

        /// <summary>
        /// Gets a persistent token for a paired device by passing the device, not an account, to
        /// the persistent credentials handler.
        /// </summary>
        [Aspects.ExecutionTimeLogAspect]
        [Log(AttributeExclude = true)]
        private ExternalPartyCredentialsHandlerOutputParametersPhoneRegistrationDto
            HandlePhoneRegistrationAuthentication(IDeviceAdl pairedDevice)
        {
            try
            {
                var deviceAuthenticationParameters =
                    new ExternalPartyCredentialsHandlerInputParametersPhoneRegistrationDto
                    {
                        Device = pairedDevice
                    };
                var result =
                    _credentialsHandlerPhoneRegistration.Authenticate(deviceAuthenticationParameters);
                return result;
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Gets a persistent token for an account string through the same handler that the device
        /// overload uses.
        /// </summary>
        [Aspects.ExecutionTimeLogAspect]
        [Log(AttributeExclude = true)]
        private ExternalPartyCredentialsHandlerOutputParametersPhoneRegistrationDto
            HandlePhoneRegistrationAuthentication(string account)
        {
            try
            {
                var deviceAuthenticationParameters =
                    new ExternalPartyCredentialsHandlerInputParametersPhoneRegistrationDto
                    {
                        Account = account
                    };
                var result =
                    _credentialsHandlerPhoneRegistration.Authenticate(deviceAuthenticationParameters);
                return result;
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Swaps a session token for a new one issued for the account.
        /// </summary>
        [Aspects.ExecutionTimeLogAspect]
        [Log(AttributeExclude = true)]
        public string HandlePhoneRegistrationReplaceToken(string token, string account)
        {
            try
            {
                // The new token is issued before the old one is deleted. If authentication fails,
                // the old session token is left in place.
                var result = HandlePhoneRegistrationAuthentication(account);
                _adlUserDataAccess.DeleteFromUserSessionToken(token);
                return result.Token;
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Works like the account overload, but the new token is issued for a paired device.
        /// </summary>
        [Aspects.ExecutionTimeLogAspect]
        [Log(AttributeExclude = true)]
        public string HandlePhoneRegistrationReplaceToken(string token, IDeviceAdl pairedDevice)
        {
            try
            {
                var result = HandlePhoneRegistrationAuthentication(pairedDevice);
                _adlUserDataAccess.DeleteFromUserSessionToken(token);
                return result.Token;
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Creates a numeric PIN with the requested length through the temp token handler. The code
        /// is not stored here, so it has to be passed to SavePinCodeToDB.
        /// </summary>
        [Aspects.ExecutionTimeLogAspect]
        [Log(AttributeExclude = true)]
        public INumericPinCodeTempToken CreatePinCode(int pinCodeLength)
        {
            try
            {
                INumericPinCodeTempToken result =
                    _tempTokenHandler.CreateTempToken<INumericPinCodeTempToken>(
                        new TempTokenCreationParametersDto { Length = pinCodeLength });
                return result;
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Stores the PIN for the vendor and phone. That stored row is what
        /// HandleRegistrationWithCode later looks up as the newest attempt.
        /// </summary>
        [Aspects.ExecutionTimeLogAspect]
        [Log(AttributeExclude = true)]
        public void SavePinCodeToDB(int vendorId, MobilePhoneNumberDto phoneNumber, INumericPinCodeTempToken token)
        {
            try
            {
                _registrationDataAccess.SavePinCodeToDB(vendorId, phoneNumber, token);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Returns the registration rows in the order the data access gives them.
        /// HandleRegistrationWithCode runs the same query and then sorts by issue time.
        /// </summary>
        [Aspects.ExecutionTimeLogAspect]
        [Log(AttributeExclude = true)]
        public List<IPhoneNumberRegistrationAttemptData> GetAllRegistrationsByPhoneNumbersRows(int vendorId, MobilePhoneNumberDto mobilePhone)
        {
            try
            {
                List<IPhoneNumberRegistrationAttemptData>
                    result = _registrationDataAccess.GetAllRegistrationsByPhoneNumbersRows(vendorId,
                        mobilePhone);
                return result;
            }
            catch
            {
                throw;
            }
        }
    }
}
