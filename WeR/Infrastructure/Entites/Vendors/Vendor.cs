/*
 * Holds a vendor with its per-language names and account statuses, and before saving runs the
 * validators the IoC container resolves, first for the vendor and then for its statuses.
 */
using WeR.Infrastructure.Infrastructure.Ioc;
using WeR.Infrastructure.Interfaces.Vendors;

namespace WeR.Infrastructure.Entites.Vendors
{
    public class Vendor : IVendor
    {
        /// <summary>
        /// A VendorId of 0 counts as new.
        /// </summary>
        public bool IsNew => VendorId == 0;

        public int VendorId { get; set; }

        public string VendorName { get; set; }

        public string VendorExternalId { get; set; }

        /// <summary>
        /// Both collections are created with the vendor and cannot be replaced, only filled.
        /// </summary>
        public IVendorNames VendorNames { get; } = new VendorNames();

        public IAccountStatuses AccountStatuses { get; } = new AccountStatuses();

        /// <summary>
        /// The validators are the named registrations of the two validator interfaces.
        /// </summary>
        public void ValidateBeforeSave()
        {
            foreach (var validator in IocManager.Instance.ResolveAll<IVendorAddOrUpdateValidatior>())
            {
                validator.Validate(this);
            }

            foreach (var validator in IocManager.Instance.ResolveAll<IAccountStatusesAddOrUpdateValidatior>())
            {
                validator.Validate(AccountStatuses);
            }
        }
    }
}
