using WeR.Infrastructure.Interfaces.Notification;

namespace WeR.Infrastructure.Interfaces.TempToken
{
    /// <summary>
    /// A PIN code sent to a phone number for one vendor, with its wrong tries and whether it was used.
    /// </summary>
    public interface IPhoneNumberRegistrationAttemptData
    {
        int Id { get; set; }

        int VendorId { get; set; }

        MobilePhoneNumberDto MobilePhoneNumber { get; set; }

        INumericPinCodeTempToken TempToken { get; set; }

        int RetryCount { get; set; }

        bool IsUsed { get; set; }
    }
}
