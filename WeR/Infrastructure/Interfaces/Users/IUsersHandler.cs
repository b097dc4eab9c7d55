namespace WeR.Infrastructure.Interfaces.Users
{
    public interface IUsersHandler
    {
        /// <summary>
        /// Saves the administrator of its vendor; the user gets its id here.
        /// </summary>
        void AddUser(IAdministratorAdlUser administratorUser);
    }
}
