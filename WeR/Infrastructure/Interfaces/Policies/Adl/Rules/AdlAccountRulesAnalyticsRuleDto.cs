using System;

namespace WeR.Infrastructure.Interfaces.Policies.Adl.Rules
{
    /// <summary>
    /// A calculated rule: its period, by id and by the period's ExternalId, and its device or group.
    /// </summary>
    public class AdlAccountRulesAnalyticsRuleDto : IAdlRuleGroupDevice
    {
        public int PeriodId { get; set; }

        public Guid PeriodExternalId { get; set; }

        public bool IsGroup { get; set; }

        public int GroupDeviceId { get; set; }
    }
}
