namespace WeR.Infrastructure.Entites.Panel
{
    /// <summary>
    /// The user account a panel serves.
    /// </summary>
    public class UserAccount
    {
        public string ServicePackageCode { get; set; }
    }
}
