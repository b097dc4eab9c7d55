/*
 * Holds the outcome of a phone-number registration with a code: the token and whether it is
 * temporary.
 */
using WeR.Infrastructure.Interfaces.TempToken;

namespace BL.Settings.TempToken
{
    public class PhoneNumberRegistrationWithCodeResult : IPhoneNumberRegistrationWithCodeResult
    {
        public string Token { get; set; }
        public bool IsTempToken { get; set; }
    }
}
