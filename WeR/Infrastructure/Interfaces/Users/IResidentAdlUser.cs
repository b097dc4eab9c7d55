/*
 * A resident user, which adds a language id to the base UserId.
 */
namespace WeR.Infrastructure.Interfaces.Users
{
    public interface IResidentAdlUser : IBaseAdlUser
    {
        int LanguageId { get; set; }
    }
}
