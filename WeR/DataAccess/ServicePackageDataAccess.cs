/*
 * Looks up the service package assigned to a panel account and lists the package codes a vendor
 * offers.
 */
using WeR.Infrastructure.ServicePackages;

namespace WeR.DataAccess
{
    public class ServicePackageDataAccess : DataAccessBase, IServicePackageDataAccess
    {
        public IVendorServicePackage GetPackageForAccount(string accountId)
        {
            using var connection = OpenConnection();
            // The IS NOT NULL filter means an account without a package code gives no row, and the
            // method returns null. Because of the LEFT JOIN, a code with no matching
            // ServicePackageTbl row still returns a row, with IsAffiliated null.
            var reader = CreateCommand(connection,
                "SELECT CpTbl.VendorId, ServicePackageCode, IsAffiliated FROM CpTbl LEFT JOIN ServicePackageTbl ON ServicePackageTbl.VendorId = CpTbl.VendorId AND PackageCode = ServicePackageCode " +
                "WHERE Account = @account AND ServicePackageCode IS NOT NULL",
                ("@account", accountId)).ExecuteReader();
            try
            {
                // Only the first row is used. A null VendorId becomes 0, and a null IsAffiliated
                // becomes false.
                return reader.Read()
                    ? new VendorServicePackage { VendorId = reader.IsDBNull(0) ? 0 : reader.GetInt32(0), PackageCode = reader.GetString(1), IsAffiliated = !reader.IsDBNull(2) && reader.GetBoolean(2) }
                    : null;
            }
            finally
            {
                reader.Close();
            }
        }

        public IVendorServicePackages GetPackages(int vendorId)
        {
            var packages = new VendorServicePackages();
            using var connection = OpenConnection();
            // Codes come sorted, and IsAffiliated is left unset on these entries.
            var reader = CreateCommand(connection, "SELECT PackageCode FROM ServicePackageTbl WHERE VendorId = @vendorId ORDER BY PackageCode", ("@vendorId", vendorId)).ExecuteReader();
            while (reader.Read())
            {
                packages.Add(new VendorServicePackage { VendorId = vendorId, PackageCode = reader.GetString(0) });
            }

            reader.Close();
            return packages;
        }
    }
}
