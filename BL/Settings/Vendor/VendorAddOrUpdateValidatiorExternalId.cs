/*
 * Rejects a new vendor whose external id already belongs to a stored vendor, looking it up through
 * the injected vendors data access object.
 */
using WeR.Infrastructure.Interfaces.Vendors;
using WeR.Infrastructure.ServicePackages;

namespace BL.Settings.Vendor
{
    public class VendorAddOrUpdateValidatiorExternalId : VendorAddOrUpdateValidatiorBase, IVendorAddOrUpdateValidatior
    {
        private readonly IVendorsDal _vendorsDal;
        public VendorAddOrUpdateValidatiorExternalId(IVendorsDal vendorsDal)
        {
            _vendorsDal = vendorsDal;
        }

        public void Validate(IVendor vendor)
        {
            // Vendors that are not new skip the lookup, so an update is never compared against
            // stored vendors.
            if (!vendor.IsNew) return;

            // Blank or whitespace ids are not checked, so several vendors may lack one.
            if (string.IsNullOrWhiteSpace(vendor.VendorExternalId)) return;

            var exItem = _vendorsDal.GetVendorByExternalId(vendor.VendorExternalId);

            if (exItem != null)
            {
                // The message names the stored vendor that already holds the id.
                var msg = $"VendorExternalId must be unique. ExternalId: {vendor.VendorExternalId} existing for vendor {exItem.VendorId}";
                ThrowOnError(msg);
            }
        }
    }
}
