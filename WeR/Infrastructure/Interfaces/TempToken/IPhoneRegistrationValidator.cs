/*
 * Checks whether a phone number may register for a vendor, and compares a string's hash with an
 * expected hash.
 */
using WeR.Infrastructure.Interfaces.Notification;

namespace WeR.Infrastructure.Interfaces.TempToken
{
    public interface IPhoneRegistrationValidator
    {
        /// <summary>
        /// The retry limit and the two intervals are passed in; they match the MaxRetryCount and
        /// interval fields of IPhoneRegistrationSettings.
        /// </summary>
        void ValidateUserCanRegister(int vendorId, MobilePhoneNumberDto phoneNumber, int intervalMinutesForResetCounter, int minimumIntervalInMinutesBetweenRetries, int maxRetryCount);

        bool ValidateHash(string stringToHash, string expectedHash);
    }
}
