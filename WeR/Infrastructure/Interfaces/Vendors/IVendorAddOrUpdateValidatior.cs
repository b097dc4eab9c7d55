/*
 * Checks a vendor before it is added or updated.
 */
namespace WeR.Infrastructure.Interfaces.Vendors
{
    public interface IVendorAddOrUpdateValidatior
    {
        void Validate(IVendor vendor);
    }
}
