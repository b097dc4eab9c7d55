namespace WeR.Infrastructure.ServicePackages
{
    public class VendorServicePackage : IVendorServicePackage
    {
        public int VendorId { get; set; }

        public string PackageCode { get; set; }
    }
}
