namespace WeR.Infrastructure.Interfaces.Policies.Adl.Rules
{
    public interface IAdlRulesDataAccess
    {
        IAdlAccountRules GetRules(string accountIdentifier, int panelId);

        /// <summary> The default rules of the account's service package, for the panel. </summary>
        IAdlAccountRules GetDefaultRules(string accountIdentifier, int panelId);

        /// <summary> Stores the rules and periods as the panel's rules; returns the new configuration set id. </summary>
        int SaveRules(IAdlAccountRules accountRules);

        /// <summary> The panel's calculated rules and their periods (the old analytics engine's). </summary>
        AdlAccountRulesAnalyticsDto GetRulesForOldAnalytics(int panelId);
    }
}
