/*
 * Holds one period's values as plain settable properties, with no logic or checks.
 */
using System;

namespace WeR.Infrastructure.Interfaces.Policies.Adl.Rules
{
    /// <summary>
    /// A period of calculated rules.
    /// </summary>
    public class AdlAccountRulesAnalyticsPeriodDto
    {
        public int PeriodId { get; set; }

        public string Name { get; set; }

        public bool Is24Hours { get; set; }

        public DateTime StartTime { get; set; }

        public DateTime EndTime { get; set; }

        /// <summary>
        /// Rules point to a period through PeriodExternalId as well as PeriodId.
        /// </summary>
        public Guid ExternalId { get; set; }
    }
}
