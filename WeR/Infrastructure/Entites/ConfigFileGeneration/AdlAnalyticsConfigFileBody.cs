using System.Collections.Generic;
using System.Linq;

namespace WeR.Infrastructure.Entites.ConfigFileGeneration
{
    /// <summary>
    /// The body of a Pro (analytics) panel's file: the common sections, then periods and rules.
    /// </summary>
    public class AdlAnalyticsConfigFileBody : AdlConfigFileBodyBase
    {
        public AdlConfigFileCollection<AdlFamilyConfigFilePeriod> Periods { get; } = new AdlConfigFileCollection<AdlFamilyConfigFilePeriod>();

        public AdlConfigFileCollection<AdlFamilyConfigFileRule> Rules { get; } = new AdlConfigFileCollection<AdlFamilyConfigFileRule>();

        protected override IEnumerable<AdlConfigFileEntityBase> GetEntities()
        {
            return base.GetEntities().Concat(Periods).Concat(Rules);
        }
    }
}
