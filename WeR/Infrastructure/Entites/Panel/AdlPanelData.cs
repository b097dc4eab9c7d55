/*
 * Two optional panel intervals; null means that interval has no value set.
 */
using WeR.Infrastructure.Interfaces.Panel;

namespace WeR.Infrastructure.Entites.Panel
{
    public class AdlPanelData : IPanelData
    {
        public int? ActivityReportInterval { get; set; }

        public int? PeriodicTestPeriod { get; set; }
    }
}
