/*
 * Holds a resident user's id and the id of their language.
 */
using WeR.Infrastructure.Interfaces.Users;

namespace WeR.Infrastructure.Entites.Users
{
    public class ResidentAdlUser : IResidentAdlUser
    {
        public int UserId { get; set; }

        public int LanguageId { get; set; }
    }
}
