using WeR.Infrastructure.Interfaces.Device;

namespace WeR.Infrastructure.Interfaces.Credentials.ExternalParty.PhoneRegistration
{
    /// <summary>
    /// The account to sign in, given by its number or by a device paired with it.
    /// </summary>
    public class ExternalPartyCredentialsHandlerInputParametersPhoneRegistrationDto
    {
        public IDeviceAdl Device { get; set; }

        public string Account { get; set; }
    }
}
