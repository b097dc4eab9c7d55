/*
 * Checks a collection of account statuses before add or update: first that no KeyId is negative,
 * then that no KeyId value appears more than once. Each check gathers every offending entry and
 * reports them together in one message through ThrowOnError, naming display names for negative ids
 * and the repeated values for duplicates.
 */
using System;
using System.Linq;
using WeR.Infrastructure.Interfaces.Api;
using WeR.Infrastructure.Interfaces.Vendors;

namespace BL.Settings.Vendor
{
    public class AccountStatusesAddOrUpdateValidatiorKeyId : VendorAddOrUpdateValidatiorBase, IAccountStatusesAddOrUpdateValidatior
    {
        public void Validate(IAccountStatuses accountStatuses)
        {
            ValidateKeyIdExists(accountStatuses);
            ValidateKeyIdUnique(accountStatuses);
        }

        private void ValidateKeyIdExists(IAccountStatuses accountStatuses)
        {
            // A KeyId of zero passes; only values below zero count as missing.
            var forEmptyExtId = accountStatuses.Where(o => o.KeyId < 0).ToList();
            if (forEmptyExtId.Any())
            {
                var msg = $@"Account status KeyId have value. Empty values: {string.Join(", ", forEmptyExtId.Select(o => o.DisplayName))}";
                ThrowOnError(msg);
            }
        }

        private void ValidateKeyIdUnique(IAccountStatuses accountStatuses)
        {
            // Each repeated value is listed once, e.g. KeyIds 1, 2, 2, 3, 3, 3 give duplicates 2
            // and 3.
            var dublicatesIds = accountStatuses.GroupBy(o => o.KeyId).Where(key => key.Count() > 1).Select(x => x.Key).ToList();
            if (dublicatesIds.Any())
            {
                var msg = $"Account status KeyId must be unique. Duplicate values: {string.Join(", ", dublicatesIds)}";
                ThrowOnError(msg);
            }
        }
    }
}
