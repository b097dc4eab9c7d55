namespace WeR.Infrastructure.Interfaces.Users
{
    public interface IAdministratorAdlUser : IBaseAdlUser
    {
        /// <summary>
        /// The vendor the administrator manages.
        /// </summary>
        int VendorId { get; set; }
    }
}
