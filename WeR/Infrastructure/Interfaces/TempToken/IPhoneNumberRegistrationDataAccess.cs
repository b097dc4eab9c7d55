using System.Collections.Generic;
using WeR.Infrastructure.Interfaces.Notification;

namespace WeR.Infrastructure.Interfaces.TempToken
{
    /// <summary>
    /// The PIN codes sent to phone numbers.
    /// </summary>
    public interface IPhoneNumberRegistrationDataAccess
    {
        /// <returns>every PIN code sent to the number for the vendor, the newest first</returns>
        List<IPhoneNumberRegistrationAttemptData> GetAllRegistrationsByPhoneNumbersRows(int vendorId, MobilePhoneNumberDto mobilePhone);

        /// <summary>
        /// Counts one more wrong try; once the tries are used up the PIN code can no longer be used.
        /// </summary>
        void UpdatePinCodeRetryCounter(int id, bool hasReachedMaxRetries);

        void SetPinCodeIsUsed(int id);

        void SavePinCodeToDB(int vendorId, MobilePhoneNumberDto phoneNumber, INumericPinCodeTempToken token);
    }
}
