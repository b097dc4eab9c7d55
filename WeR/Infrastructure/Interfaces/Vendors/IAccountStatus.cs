namespace WeR.Infrastructure.Interfaces.Vendors
{
    /// <summary>
    /// A status an account of the vendor can hold; the default one is given to new accounts.
    /// </summary>
    public interface IAccountStatus
    {
        int KeyId { get; set; }

        string DisplayName { get; set; }

        string Description { get; set; }

        bool IsDefault { get; set; }
    }
}
