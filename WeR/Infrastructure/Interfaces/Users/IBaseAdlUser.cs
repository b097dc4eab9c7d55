/*
 * The base of every user interface here, holding only its UserId.
 */
namespace WeR.Infrastructure.Interfaces.Users
{
    public interface IBaseAdlUser
    {
        int UserId { get; set; }
    }
}
