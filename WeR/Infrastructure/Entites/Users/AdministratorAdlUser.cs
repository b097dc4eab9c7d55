/*
 * Pairs an administrator user's id with the id of their vendor.
 */
using WeR.Infrastructure.Interfaces.Users;

namespace WeR.Infrastructure.Entites.Users
{
    public class AdministratorAdlUser : IAdministratorAdlUser
    {
        public int UserId { get; set; }

        public int VendorId { get; set; }
    }
}
