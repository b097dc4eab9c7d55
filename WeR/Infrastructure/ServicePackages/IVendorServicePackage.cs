namespace WeR.Infrastructure.ServicePackages
{
    public interface IVendorServicePackage
    {
        int VendorId { get; set; }

        string PackageCode { get; set; }
    }
}
