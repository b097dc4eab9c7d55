namespace WeR.Infrastructure.Interfaces.Account
{
    /// <summary>
    /// Data access for a vendor's pool of available accounts.
    /// </summary>
    public interface IAccountsDataAccess
    {
        /// <returns>null when the account is not in the vendor's pool, else whether it is free</returns>
        bool? IsAccountFreeInAvailableAccounts(int vendorId, string account);

        void FreeFromAvailableAccounts(int vendorId, string account);
    }
}
