/*
 * Carries the token that both phone-registration handlers return from Authenticate.
 */
namespace WeR.Infrastructure.Interfaces.Credentials.ExternalParty.PhoneRegistration
{
    public class ExternalPartyCredentialsHandlerOutputParametersPhoneRegistrationDto
    {
        public string Token { get; set; }
    }
}
