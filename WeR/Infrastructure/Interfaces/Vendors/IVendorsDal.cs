namespace WeR.Infrastructure.Interfaces.Vendors
{
    /// <summary>
    /// Data access for vendors.
    /// </summary>
    public interface IVendorsDal
    {
        /// <returns>0 when no vendor holds the account</returns>
        int GetVendorIdByAccountId(string accountId);

        /// <returns>the vendor's settings; unset ones keep their defaults</returns>
        IVendorSettings GetVendorSettings(int vendorId);
    }
}
