using System.Collections.Generic;
using WeR.Infrastructure.Interfaces.Users;

namespace WeR.Infrastructure.Interfaces.Api
{
    public interface IADLUserDataAccess
    {
        /// <summary>
        /// The account's users that hold one of the roles, at most limit of them (0: all); a
        /// resident comes back as an IResidentAdlUser, and so on for each role.
        /// </summary>
        IEnumerable<IBaseAdlUser> GetUsersForAccount(string accountIdentifier, int limit, List<AdlUserRolesEnum> roles);

        /// <summary>
        /// Ends the session that the token opened.
        /// </summary>
        void DeleteFromUserSessionToken(string token);
    }
}
