using System.Collections.Generic;

namespace WeR.Infrastructure.Interfaces.ConfigurationFileCreation
{
    /// <summary>
    /// A dialing plan entry that tries destinations in turn.
    /// </summary>
    public class AdlConfigFileDataDialingPlanDialSequence : AdlConfigFileDataDialingPlanItemBase
    {
        /// <summary> The ids of the destinations, in the order they are tried. </summary>
        public List<int> Sequence { get; set; }

        public int? NumberOfAttempts { get; set; }
    }
}
