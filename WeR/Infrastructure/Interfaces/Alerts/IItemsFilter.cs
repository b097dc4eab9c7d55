/*
 * Paging window over notification lists, given as Skip and Take counts.
 */
namespace WeR.Infrastructure.Interfaces.Alerts
{
    public interface IItemsFilter
    {
        int Take { get; set; }

        int Skip { get; set; }
    }
}
