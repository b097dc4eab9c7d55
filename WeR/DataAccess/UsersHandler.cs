/*
 * Inserts a user row holding the vendor and the admin role. SCOPE_IDENTITY() then gives the new
 * identity, which is stored back on the passed user object as its UserId.
 */
using System;
using WeR.Infrastructure.Interfaces.Users;

namespace WeR.DataAccess
{
    /// <summary>
    /// Users (AdlUserTbl).
    /// </summary>
    public class UsersHandler : DataAccessBase, IUsersHandler
    {
        public void AddUser(IAdministratorAdlUser administratorUser)
        {
            administratorUser.UserId = Convert.ToInt32(ExecuteScalar("INSERT INTO AdlUserTbl (VendorId, Role) VALUES (@vendorId, @role); SELECT SCOPE_IDENTITY();",
                ("@vendorId", administratorUser.VendorId), ("@role", (int)AdlUserRolesEnum.AdminUser)));
        }
    }
}
