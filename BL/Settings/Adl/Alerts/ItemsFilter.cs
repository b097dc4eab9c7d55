/*
 * Holds paging values for notification queries, defaulting to taking 20 items and skipping none.
 */
using WeR.Infrastructure.Interfaces.Alerts;

namespace BL.Settings.Adl.Alerts
{
    public class ItemsFilter : IItemsFilter
    {
        private int _take;
        private int _skip;

        public ItemsFilter()
        {
            Take = 20;
            Skip = 0;
        }

        /// <summary>
        /// No range check: zero or negative values are stored as given.
        /// </summary>
        public int Take
        {
            get => _take;
            set => _take = value;
        }

        public int Skip
        {
            get => _skip;
            set => _skip = value;
        }
    }
}
