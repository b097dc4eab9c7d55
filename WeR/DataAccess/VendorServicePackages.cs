/*
 * A list of vendor service packages that also serves as IVendorServicePackages.
 */
using System.Collections.Generic;
using WeR.Infrastructure.ServicePackages;

namespace WeR.DataAccess
{
    public class VendorServicePackages : List<IVendorServicePackage>, IVendorServicePackages
    {
    }
}
