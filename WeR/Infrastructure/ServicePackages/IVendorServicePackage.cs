namespace WeR.Infrastructure.ServicePackages
{
    /// <summary>
    /// A service package a vendor sells. Implementations are serializable, because an alert
    /// message carries its account's package when it is serialized.
    /// </summary>
    public interface IVendorServicePackage
    {
        int VendorId { get; }
        string PackageCode { get; }

        /// <summary> Whether the package's accounts are kept by the affiliated service as well. </summary>
        bool IsAffiliated { get; }
    }
}
