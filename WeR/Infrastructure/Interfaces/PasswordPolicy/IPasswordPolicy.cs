/*
 * Declares an interface with no members, so any class can implement it.
 */
namespace WeR.Infrastructure.Interfaces.PasswordPolicy
{
    public interface IPasswordPolicy
    {
    }
}
