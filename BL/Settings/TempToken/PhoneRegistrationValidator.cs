/*
 * Enforces retry limits on phone-number registration and checks hashes. ValidateUserCanRegister
 * loads the vendor's stored attempts for the number and throws a BaseServerException if a retry
 * comes too soon or there are too many recent unused attempts. ValidateHash compares the SHA-256
 * hex digest from GetHash with an expected string.
 */
using System;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using WeR.Infrastructure.Exceptions;
using WeR.Infrastructure.Interfaces.Helpers;
using WeR.Infrastructure.Interfaces.Notification;
using WeR.Infrastructure.Interfaces.TempToken;
using WeR.Infrastructure.JsonEntities;

namespace BL.Settings.TempToken
{
    public class PhoneRegistrationValidator : IPhoneRegistrationValidator
    {
        private readonly IPhoneNumberRegistrationHandler _phoneNumberRegistrationHandler;
        public PhoneRegistrationValidator(IPhoneNumberRegistrationHandler phoneNumberRegistrationHandler)
        {
            _phoneNumberRegistrationHandler = phoneNumberRegistrationHandler;
        }
        public void ValidateUserCanRegister(
            int vendorId,
            MobilePhoneNumberDto phoneNumber,
            int intervalMinutesForResetCounter,
            int minimumIntervalInMinutesBetweenRetries,
            int maxRetryCount
            )
        {
            // Current UTC time is the reference for both the retry-gap check and the reset-window
            // check.
            var serverUtcTime = DateTimeService.Get(DateTimeProviderTypeEnum.UTC).Value;
            var attempts = _phoneNumberRegistrationHandler.GetAllRegistrationsByPhoneNumbersRows(vendorId, phoneNumber);
            if (attempts != null)
            {
                // Only attempts not yet used count toward either limit.
                attempts = attempts.Where(o => !o.IsUsed).ToList();
                if (attempts != null && attempts.Count > 0)
                {
                    // The gap is measured from the first unused attempt in the handler's order;
                    // with a 2-minute minimum, an attempt issued 1.5 minutes ago throws.
                    var timeElapsed = serverUtcTime - attempts[0].TempToken.IssueTime;
                    if (timeElapsed.TotalMinutes < minimumIntervalInMinutesBetweenRetries)
                        throw new BaseServerException
                        {
                            Response = ResponseCode.UnderMinimumIntervalBetweenRetries
                        };
                }
                // Counts unused attempts issued in the last intervalMinutesForResetCounter
                // minutes; with 60 and maxRetryCount 3, three such attempts reject the request.
                if (attempts.Where(o => o.TempToken.IssueTime > serverUtcTime.AddMinutes(-intervalMinutesForResetCounter)).ToList().Count >= maxRetryCount)
                    throw new BaseServerException
                    {
                        Response = ResponseCode.MaxRetryCountExceeded
                    };
            }
        }
        
        public bool ValidateHash(string stringToHash, string expectedHash)
        {
            StringBuilder sb = new StringBuilder();
            foreach (byte b in GetHash(stringToHash))
            {
                // X2 gives two uppercase hex digits per byte, so the 32-byte digest becomes 64
                // characters.
                sb.Append(b.ToString("X2"));
            }
            var result = sb.ToString();
            // Both sides are uppercased, so the comparison ignores the case of the expected hex.
            return (result.ToUpper() == expectedHash.ToUpper());
        }
        
        public static byte[] GetHash(string inputString)
        {
            HashAlgorithm algorithm = SHA256.Create();
            // The input is encoded as UTF-8 before hashing, so equal text always gives an equal
            // digest.
            return algorithm.ComputeHash(Encoding.UTF8.GetBytes(inputString));
        }
    }
}
