/*
 * Rejects a set of account statuses if any display name repeats when compared case-insensitively,
 * by throwing a server exception marked as a validation error. The abstract base supplies that
 * throw, so derived validators all report failures the same way.
 */
using System;
using System.Linq;
using WeR.Infrastructure.Exceptions;
using WeR.Infrastructure.Interfaces.Api;
using WeR.Infrastructure.Interfaces.Logging;
using WeR.Infrastructure.Interfaces.Vendors;
using WeR.Infrastructure.JsonEntities;

namespace BL.Settings.Vendor
{
    public abstract class VendorAddOrUpdateValidatiorBase
    {
        [Log]
        protected void ThrowOnError(string message)
        {
            // The Response code marks the exception as a validation failure, and the method never
            // returns normally.
            throw new BaseServerException(message) { Response = ResponseCode.ValidationError };
        }
    }

    public class AccountStatusesAddOrUpdateValidatiorDisplayName : VendorAddOrUpdateValidatiorBase, IAccountStatusesAddOrUpdateValidatior
    {
        [Log]
        public void Validate(IAccountStatuses accountStatuses)
        {
            ValidateDisplayName(accountStatuses);
        }

        [Log]
        private void ValidateDisplayName(IAccountStatuses accountStatuses)
        {
            // Lowercased keys make "Active" and "active" collide: their group has two items, so it
            // is kept and "active" is reported. The message lists keys, not the original
            // spellings.
            var duplicateDisplayNames = accountStatuses
                .GroupBy(o => o.DisplayName.ToLower(), status => status.DisplayName)
                .Where(x => x.Count() > 1)
                .Select(n => n.Key).ToList();
            // An empty collection produces no groups, so nothing is thrown.
            if (duplicateDisplayNames.Any())
            {
                var errorMessage = $"Account status DisplayName must be unique. Duplicate values: {string.Join(", ", duplicateDisplayNames)}";
                ThrowOnError(errorMessage);
            }
        }
    }
}
