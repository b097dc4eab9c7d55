/*
 * Holds only a caregiver user's id, behind the caregiver user interface.
 */
using WeR.Infrastructure.Interfaces.Users;

namespace WeR.Infrastructure.Entites.Users
{
    public class CareGiverAdlUser : ICareGiverAdlUser
    {
        public int UserId { get; set; }
    }
}
