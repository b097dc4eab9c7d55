namespace WeR.Infrastructure.Interfaces.Credentials.ExternalParty.PhoneRegistration
{
    /// <summary>
    /// Signs in the account that a registered phone is paired with.
    /// </summary>
    public interface IExternalPartyCredentialsHandlerPhoneRegistration
    {
        ExternalPartyCredentialsHandlerOutputParametersPhoneRegistrationDto Authenticate(ExternalPartyCredentialsHandlerInputParametersPhoneRegistrationDto parameters);
    }
}
