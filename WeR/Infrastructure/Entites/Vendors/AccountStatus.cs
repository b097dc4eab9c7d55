/*
 * Describes one account status; AccountStatuses matches entries by KeyId, so KeyId identifies a
 * status there.
 */
using WeR.Infrastructure.Interfaces.Vendors;

namespace WeR.Infrastructure.Entites.Vendors
{
    public class AccountStatus : IAccountStatus
    {
        public int KeyId { get; set; }

        public string DisplayName { get; set; }

        public string Description { get; set; }

        public bool IsDefault { get; set; }
    }
}
