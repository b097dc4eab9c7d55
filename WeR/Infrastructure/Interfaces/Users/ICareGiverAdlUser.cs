/*
 * A caregiver user with nothing beyond the base UserId.
 */
namespace WeR.Infrastructure.Interfaces.Users
{
    public interface ICareGiverAdlUser : IBaseAdlUser
    {
    }
}
