namespace WeR.Infrastructure.Interfaces.Users
{
    public interface IAdministratorAdlUser : IBaseAdlUser
    {
    }
}
