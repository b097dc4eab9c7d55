/*
 * Carries the phone registration attempt that the temporary phone-registration handler turns into
 * a short-lived token.
 */
using WeR.Infrastructure.Interfaces.TempToken;

namespace WeR.Infrastructure.Interfaces.Credentials.ExternalParty.PhoneRegistration
{
    public class ExternalPartyCredentialsHandlerInputParametersPhoneRegistrationTempDto
    {
        public IPhoneNumberRegistrationAttemptData PhoneNumberRegistrationData { get; set; }
    }
}
