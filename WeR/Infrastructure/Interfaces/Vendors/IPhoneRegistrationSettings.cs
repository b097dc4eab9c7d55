/*
 * Numbers for phone registration: PIN length, retries, expiry times and the retry intervals.
 */
namespace WeR.Infrastructure.Interfaces.Vendors
{
    public interface IPhoneRegistrationSettings
    {
        int PinCodeLength { get; set; }

        /// <summary>
        /// This is a separate value from MaxRetryCount; only MaxRetryCount and the two interval
        /// fields match the parameters of ValidateUserCanRegister.
        /// </summary>
        int PinCodeMaximumRetriesAllowed { get; set; }

        int PinCodeExpireInMinutes { get; set; }

        int MaxRetryCount { get; set; }

        int MinimumIntervalInMinutesBetweenRetries { get; set; }

        int IntervalMinutesForResetCounter { get; set; }

        int TempTokenExpirationMinutes { get; set; }
    }
}
