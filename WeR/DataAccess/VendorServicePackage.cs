using System;
using WeR.Infrastructure.ServicePackages;

namespace WeR.DataAccess
{
    /// <summary>
    /// The service package of an account, as its vendor sells it.
    /// </summary>
    [Serializable]
    public class VendorServicePackage : IVendorServicePackage
    {
        public int VendorId { get; set; }
        public string PackageCode { get; set; }
        public bool IsAffiliated { get; set; }
    }
}
