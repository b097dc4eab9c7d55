namespace WeR.Infrastructure.ServicePackages
{
    /// <summary>
    /// Data access for service packages.
    /// </summary>
    public interface IServicePackageDataAccess
    {
        /// <returns>null when the account has no package</returns>
        IVendorServicePackage GetPackageForAccount(string accountId);

        IVendorServicePackages GetPackages(int vendorId);
    }
}
