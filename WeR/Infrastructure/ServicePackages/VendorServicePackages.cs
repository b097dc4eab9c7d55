using System.Collections.Generic;

namespace WeR.Infrastructure.ServicePackages
{
    public class VendorServicePackages : List<IVendorServicePackage>, IVendorServicePackages
    {
    }
}
