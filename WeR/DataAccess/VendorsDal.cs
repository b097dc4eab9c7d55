using System;
using WeR.Infrastructure.Infrastructure.Ioc;
using WeR.Infrastructure.Interfaces.Vendors;

namespace WeR.DataAccess
{
    public class VendorsDal : DataAccessBase, IVendorsDal
    {
        public int GetVendorIdByAccountId(string accountId)
        {
            var value = ExecuteScalar("SELECT VendorId FROM CpTbl WHERE Account = @account", ("@account", accountId));
            return value == null ? 0 : Convert.ToInt32(value);
        }

        public IVendorSettings GetVendorSettings(int vendorId)
        {
            var vendorSettings = IocManager.Instance.Resolve<IVendorSettings>();
            using var connection = OpenConnection();
            var reader = CreateCommand(connection, "SELECT PanelTimeZoneChangeInterval FROM VendorTbl WHERE VendorId = @vendorId", ("@vendorId", vendorId)).ExecuteReader();
            if (reader.Read() && !reader.IsDBNull(0))
            {
                vendorSettings.PanelTimeZoneChangeInterval = reader.GetInt32(0);
            }

            reader.Close();
            return vendorSettings;
        }
    }
}
