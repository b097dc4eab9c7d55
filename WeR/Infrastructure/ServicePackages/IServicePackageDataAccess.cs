namespace WeR.Infrastructure.ServicePackages
{
    public interface IServicePackageDataAccess
    {
        IVendorServicePackages GetPackages(int vendorId);

        /// <summary> The service package of the account's vendor that the account has, or null. </summary>
        IVendorServicePackage GetPackageForAccount(string accountIdentifier);
    }
}
