using System.Collections.Generic;

namespace WeR.Infrastructure.Interfaces.Policies.Adl.Rules
{
    /// <summary>
    /// A panel's calculated (analytics) rules and the periods they run in.
    /// </summary>
    public class AdlAccountRulesAnalyticsDto
    {
        public AdlAccountRulesAnalyticsDto()
        {
            Rules = new List<AdlAccountRulesAnalyticsRuleDto>();
            Periods = new List<AdlAccountRulesAnalyticsPeriodDto>();
        }

        public List<AdlAccountRulesAnalyticsRuleDto> Rules { get; set; }

        public List<AdlAccountRulesAnalyticsPeriodDto> Periods { get; set; }

        public int PanelId { get; set; }

        public int? ConfigSetId { get; set; }
    }
}
