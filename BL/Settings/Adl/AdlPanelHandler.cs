/*
 * Tells whether an account's service package, fetched through the injected data access, is
 * affiliated.
 */
using WeR.Infrastructure.Interfaces.Panel;
using WeR.Infrastructure.ServicePackages;

namespace BL.Settings.Adl
{
    public class AdlPanelHandler : IAdlPanelHandler
    {
        private readonly IServicePackageDataAccess _servicePackageDataAccess;

        public AdlPanelHandler(IServicePackageDataAccess servicePackageDataAccess)
        {
            _servicePackageDataAccess = servicePackageDataAccess;
        }

        /// <summary>
        /// An account without a service package is not affiliated.
        /// </summary>
        public bool ServicePackageIsAffiliated(string account)
        {
            var servicePackage = _servicePackageDataAccess.GetPackageForAccount(account);
            // The null check runs first, so IsAffiliated is read only on a package that exists; an
            // existing package that is not affiliated also gives false.
            return servicePackage != null && servicePackage.IsAffiliated;
        }
    }
}
