using WeR.Infrastructure.Interfaces.Users;

namespace WeR.Infrastructure.Interfaces.Alerts
{
    public interface IAdlCloseEventsValidator
    {
        /// <summary> Returns the id of the account's panel; throws CloseEventsValidationException when refused. </summary>
        int Validate(IAdministratorAdlUser adminUser, int accountNumber);

        /// <summary> Returns the id of the account's panel; throws CloseEventsValidationException when refused. </summary>
        int Validate(ICareGiverAdlUser careGiverUser, int accountNumber);
    }
}
