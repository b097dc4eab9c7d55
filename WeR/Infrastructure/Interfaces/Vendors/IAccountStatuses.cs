using System.Collections.Generic;

namespace WeR.Infrastructure.Interfaces.Vendors
{
    public interface IAccountStatuses : IEnumerable<IAccountStatus>
    {
        /// <summary>
        /// Adds the status, or replaces the one with the same KeyId.
        /// </summary>
        void AddOrUpdate(IAccountStatus accountStatus);
    }
}
