using WeR.Infrastructure.ServicePackages;

namespace WeR.DataAccess
{
    public class ServicePackageDataAccess : DataAccessBase, IServicePackageDataAccess
    {
        public IVendorServicePackages GetPackages(int vendorId)
        {
            var packages = new VendorServicePackages();
            using var connection = OpenConnection();
            using var command = CreateCommand(connection, "SELECT PackageCode FROM ServicePackageTbl WHERE VendorId = @vendorId ORDER BY PackageCode", ("@vendorId", vendorId));
            var reader = command.ExecuteReader();
            while (reader.Read())
            {
                packages.Add(new VendorServicePackage { VendorId = vendorId, PackageCode = reader.GetString(0) });
            }

            reader.Close();
            return packages;
        }

        public IVendorServicePackage GetPackageForAccount(string accountIdentifier)
        {
            using var connection = OpenConnection();
            using var command = CreateCommand(connection,
                "SELECT ServicePackageTbl.VendorId, ServicePackageTbl.PackageCode FROM CpTbl " +
                "INNER JOIN UserAccountTbl ON UserAccountTbl.CpId = CpTbl.CpId " +
                "INNER JOIN ServicePackageTbl ON ServicePackageTbl.VendorId = UserAccountTbl.VendorId AND ServicePackageTbl.PackageCode = UserAccountTbl.ServicePackageCode " +
                "WHERE CpTbl.Account = @account",
                ("@account", accountIdentifier));
            var reader = command.ExecuteReader();
            var package = reader.Read() ? new VendorServicePackage { VendorId = reader.GetInt32(0), PackageCode = reader.GetString(1) } : null;
            reader.Close();
            return package;
        }
    }
}
