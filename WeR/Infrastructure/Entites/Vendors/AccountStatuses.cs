using System.Collections.Generic;
using WeR.Infrastructure.Interfaces.Vendors;

namespace WeR.Infrastructure.Entites.Vendors
{
    /// <summary>
    /// A list, so statuses given as a list are kept as given (duplicates too) for the validators.
    /// </summary>
    public class AccountStatuses : List<IAccountStatus>, IAccountStatuses
    {
        public void AddOrUpdate(IAccountStatus accountStatus)
        {
            var index = FindIndex(o => o.KeyId == accountStatus.KeyId);
            if (index < 0)
            {
                Add(accountStatus);
            }
            else
            {
                this[index] = accountStatus;
            }
        }
    }
}
