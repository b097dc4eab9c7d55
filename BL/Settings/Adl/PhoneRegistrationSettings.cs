/*
 * Holds phone-registration PIN and retry limits as plain settable integers, with defaults set in
 * the constructor so an instance is usable before any configuration overrides them.
 */
using WeR.Infrastructure.Interfaces.Vendors;

namespace BL.Settings.Adl;

public class PhoneRegistrationSettings : IPhoneRegistrationSettings
{
    /// <summary>
    /// Defaults are plain counts and minute values; nothing here checks that later assignments stay
    /// positive or consistent with each other.
    /// </summary>
    public PhoneRegistrationSettings()
    {
        PinCodeLength = 6;
        PinCodeMaximumRetriesAllowed = 3;
        PinCodeExpireInMinutes = 3;
        MaxRetryCount = 3;
        MinimumIntervalInMinutesBetweenRetries = 1;
        IntervalMinutesForResetCounter = 15;
        TempTokenExpirationMinutes = 3;
    }

    public int PinCodeLength { get; set; }
    public int PinCodeMaximumRetriesAllowed { get; set; }
    public int PinCodeExpireInMinutes { get; set; }
    public int MaxRetryCount { get; set; }
    public int MinimumIntervalInMinutesBetweenRetries { get; set; }
    public int IntervalMinutesForResetCounter { get; set; }

    public int TempTokenExpirationMinutes { get; set; }
}
