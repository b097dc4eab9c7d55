using System.Collections.Generic;
using System.Linq;

namespace WeR.Infrastructure.Entites.ConfigFileGeneration
{
    /// <summary>
    /// The body of a Family panel's file: the common sections, then periods, rules and the
    /// out-of-home feature.
    /// </summary>
    public class AdlFamilyConfigFileBody : AdlConfigFileBodyBase
    {
        public AdlConfigFileCollection<AdlFamilyConfigFilePeriod> Periods { get; } = new AdlConfigFileCollection<AdlFamilyConfigFilePeriod>();

        public AdlConfigFileCollection<AdlFamilyConfigFileRule> Rules { get; } = new AdlConfigFileCollection<AdlFamilyConfigFileRule>();

        public AdlConfigFileCollection<AdlFamilyConfigFileOutOfHome> OutOfHome { get; } = new AdlConfigFileCollection<AdlFamilyConfigFileOutOfHome>();

        protected override IEnumerable<AdlConfigFileEntityBase> GetEntities()
        {
            return base.GetEntities().Concat(Periods).Concat(Rules).Concat(OutOfHome);
        }
    }
}
