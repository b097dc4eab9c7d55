using System.Collections.Generic;
using WeR.Infrastructure.Entites.ADL.Rules;

namespace WeR.Infrastructure.Interfaces.Policies.Adl.Rules
{
    /// <summary>
    /// Checks one rule; null means nothing to report.
    /// </summary>
    public interface IAdlRuleValidatorBase
    {
        IList<AdlAccountRulesValidationResults> Validate<TRUleType>(TRUleType rule) where TRUleType : IAdlRuleBase;
    }
}
