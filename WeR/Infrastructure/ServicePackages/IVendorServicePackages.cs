/*
 * Holds a vendor's service packages as an ordinary list with every IList member.
 */
using System.Collections.Generic;

namespace WeR.Infrastructure.ServicePackages
{
    public interface IVendorServicePackages : IList<IVendorServicePackage>
    {
    }
}
