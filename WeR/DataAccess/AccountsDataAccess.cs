/*
 * Reads and sets the IsFree flag of a vendor's account in AvailableAccountsTbl.
 */
using System;
using WeR.Infrastructure.Interfaces.Account;

namespace WeR.DataAccess
{
    public class AccountsDataAccess : DataAccessBase, IAccountsDataAccess
    {
        public bool? IsAccountFreeInAvailableAccounts(int vendorId, string account)
        {
            var value = ExecuteScalar("SELECT IsFree FROM AvailableAccountsTbl WHERE VendorId = @vendorId AND Account = @account", ("@vendorId", vendorId), ("@account", account));
            // null means no matching row; false means the row exists and its flag says the account
            // is not free.
            return value == null ? null : Convert.ToBoolean(value);
        }

        public void FreeFromAvailableAccounts(int vendorId, string account)
        {
            // Sets the flag only; a missing row is not created, so the call then changes nothing.
            ExecuteNonQuery("UPDATE AvailableAccountsTbl SET IsFree = 1 WHERE VendorId = @vendorId AND Account = @account", ("@vendorId", vendorId), ("@account", account));
        }
    }
}
