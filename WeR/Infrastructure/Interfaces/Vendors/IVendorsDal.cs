namespace WeR.Infrastructure.Interfaces.Vendors
{
    /// <summary>
    /// Data access for vendors.
    /// </summary>
    public interface IVendorsDal
    {
        /// <returns>0 when no vendor holds the account</returns>
        int GetVendorIdByAccountId(string accountId);

        /// <returns>the vendor; null when there is none and throwIfNotFound is false</returns>
        IVendor GetVendor(int vendorId, bool throwIfNotFound);

        /// <returns>the vendor with the external id, or null</returns>
        IVendor GetVendorByExternalId(string vendorExternalId);

        /// <summary>
        /// Saves the vendor with its names and account statuses; a new vendor gets its id here.
        /// </summary>
        /// <returns>the vendor as saved</returns>
        IVendor AddOrUpdateVendor(IVendor vendor);

        /// <returns>the vendor's settings; a setting the vendor has not stored keeps its default</returns>
        IVendorSettings GetVendorSettings(int vendorId);

        void AddOrUpdateVendorSettings(IVendorSettings vendorSettings, int vendorId);
    }
}
