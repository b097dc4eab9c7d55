namespace WeR.Infrastructure.Interfaces.Policies.Adl.Rules
{
    /// <summary>
    /// A calculated low-activity rule: fewer detections than a threshold.
    /// </summary>
    public class AdlAccountRulesAnalyticsRuleLowActivityDto : AdlAccountRulesAnalyticsRuleDto, IAdlRuleMaxDetections
    {
        public int NumOfDetectionsValue { get; set; }
    }
}
