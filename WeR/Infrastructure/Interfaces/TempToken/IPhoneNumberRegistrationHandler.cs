/*
 * Phone registration by PIN code: creates and stores a PIN code for a vendor's number, lists the
 * earlier attempts on that number, checks a submitted code to get a token, and replaces a token
 * either by account or by paired device.
 */
using System.Collections.Generic;
using WeR.Infrastructure.Interfaces.Device;
using WeR.Infrastructure.Interfaces.Notification;

namespace WeR.Infrastructure.Interfaces.TempToken
{
    public interface IPhoneNumberRegistrationHandler
    {
        /// <summary>
        /// The result's IsTempToken flag tells whether the Token it returns is a temporary one.
        /// </summary>
        IPhoneNumberRegistrationWithCodeResult HandleRegistrationWithCode(int vendorId, MobilePhoneNumberDto mobilePhone, string pinCode);

        string HandlePhoneRegistrationReplaceToken(string token, string account);

        /// <summary>
        /// An overload that takes the paired device instead of an account string.
        /// </summary>
        string HandlePhoneRegistrationReplaceToken(string token, IDeviceAdl pairedDevice);

        INumericPinCodeTempToken CreatePinCode(int pinCodeLength);

        void SavePinCodeToDB(int vendorId, MobilePhoneNumberDto phoneNumber, INumericPinCodeTempToken token);

        List<IPhoneNumberRegistrationAttemptData> GetAllRegistrationsByPhoneNumbersRows(int vendorId, MobilePhoneNumberDto mobilePhone);
    }
}
