/*
 * Lifetime for container registrations; Transient, value 0, is RegisterType's default.
 */
namespace LORRITOR.Zeus.Core.Model.Ioc
{
    public enum IocRegistrationLifetime
    {
        Transient = 0,
        Singleton = 1
    }
}
