using WeR.Infrastructure.ServicePackages;

namespace WeR.DataAccess
{
    public class ServicePackageDataAccess : DataAccessBase, IServicePackageDataAccess
    {
        public IVendorServicePackage GetPackageForAccount(string accountId)
        {
            using var connection = OpenConnection();
            var reader = CreateCommand(connection,
                "SELECT VendorId, ServicePackageCode FROM CpTbl WHERE Account = @account AND ServicePackageCode IS NOT NULL",
                ("@account", accountId)).ExecuteReader();
            try
            {
                return reader.Read()
                    ? new VendorServicePackage { VendorId = reader.IsDBNull(0) ? 0 : reader.GetInt32(0), PackageCode = reader.GetString(1) }
                    : null;
            }
            finally
            {
                reader.Close();
            }
        }
    }
}
