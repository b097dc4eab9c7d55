using WeR.Infrastructure.Interfaces.PasswordPolicy;

namespace WeR.DataAccess
{
    /// <summary>
    /// A vendor's password policy, read from its stored JSON.
    /// </summary>
    public class PasswordPolicy : IPasswordPolicy
    {
    }
}
