using System;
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
    }
}
