/*
 * Checks a vendor's whole set of account statuses before it is saved.
 */
namespace WeR.Infrastructure.Interfaces.Vendors
{
    public interface IAccountStatusesAddOrUpdateValidatior
    {
        void Validate(IAccountStatuses accountStatuses);
    }
}
