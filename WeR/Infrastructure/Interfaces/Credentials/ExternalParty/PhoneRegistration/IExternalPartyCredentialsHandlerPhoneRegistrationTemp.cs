namespace WeR.Infrastructure.Interfaces.Credentials.ExternalParty.PhoneRegistration
{
    /// <summary>
    /// Gives a phone that is paired with no account a short-lived token of its registration.
    /// </summary>
    public interface IExternalPartyCredentialsHandlerPhoneRegistrationTemp
    {
        ExternalPartyCredentialsHandlerOutputParametersPhoneRegistrationDto Authenticate(ExternalPartyCredentialsHandlerInputParametersPhoneRegistrationTempDto parameters);
    }
}
