using WeR.Infrastructure.Interfaces.Notification;
using WeR.Infrastructure.Interfaces.TempToken;

namespace BL.Settings.TempToken;

/// <summary>
/// Mutable holder for one phone-number registration attempt, with no validation; the number and
/// token stay null until assigned, and the retry count starts at zero and has no limit here.
/// </summary>
public class PhoneNumberRegistrationAttemptData : IPhoneNumberRegistrationAttemptData
{
    public int Id { get; set; }
    public int VendorId { get; set; }
    public MobilePhoneNumberDto MobilePhoneNumber { get; set; }
    public INumericPinCodeTempToken TempToken { get; set; }
    public int RetryCount { get; set; }
    public bool IsUsed { get; set; }
}
