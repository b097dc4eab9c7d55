/*
 * Reads an account's users in UserId order and keeps only the rows whose role is in roles. It
 * builds an administrator or caregiver object for those two roles and a resident, with its
 * language, for every other role. It also deletes a session token row by its token.
 */
using System.Collections.Generic;
using System.Linq;
using WeR.Infrastructure.Entites.Users;
using WeR.Infrastructure.Interfaces.Api;
using WeR.Infrastructure.Interfaces.Users;

namespace WeR.DataAccess
{
    public class ADLUserDataAccess : DataAccessBase, IADLUserDataAccess
    {
        public IEnumerable<IBaseAdlUser> GetUsersForAccount(string accountIdentifier, int limit, List<AdlUserRolesEnum> roles)
        {
            var users = new List<IBaseAdlUser>();
            using var connection = OpenConnection();
            using var command = CreateCommand(connection, "SELECT UserId, Role, LanguageId FROM AdlUserTbl WHERE Account = @account ORDER BY UserId", ("@account", accountIdentifier));
            var reader = command.ExecuteReader();
            while (reader.Read())
            {
                var role = (AdlUserRolesEnum)reader.GetInt32(1);
                // roles must not be null; an empty list gives no users.
                if (!roles.Contains(role))
                {
                    continue;
                }

                IBaseAdlUser user = role switch
                {
                    AdlUserRolesEnum.AdminUser => new AdministratorAdlUser(),
                    AdlUserRolesEnum.CareGiver => new CareGiverAdlUser(),
                    _ => new ResidentAdlUser { LanguageId = reader.IsDBNull(2) ? 0 : reader.GetInt32(2) }
                };
                user.UserId = reader.GetInt32(0);
                users.Add(user);
            }

            reader.Close();
            // The limit counts only users that passed the role filter, after all rows are read:
            // with limit 2 and five matches, the two lowest UserIds are returned; a limit of 0 or
            // less returns them all.
            return limit > 0 ? users.Take(limit).ToList() : users;
        }

        public void DeleteFromUserSessionToken(string token)
        {
            ExecuteNonQuery("DELETE FROM UserSessionTokenTbl WHERE Token = @token", ("@token", token));
        }
    }
}
