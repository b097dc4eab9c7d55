/*
 * A token, with a flag that says whether it is temporary.
 */
namespace WeR.Infrastructure.Interfaces.TempToken
{
    public interface IPhoneNumberRegistrationWithCodeResult
    {
        string Token { get; set; }

        bool IsTempToken { get; set; }
    }
}
