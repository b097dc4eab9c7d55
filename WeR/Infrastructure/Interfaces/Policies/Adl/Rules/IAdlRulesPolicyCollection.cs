/*
 * A list of policies that can also be looked up by service package code.
 */
using System.Collections.Generic;

namespace WeR.Infrastructure.Interfaces.Policies.Adl.Rules
{
    public interface IAdlRulesPolicyCollection : IList<IAdlRulesPolicy>
    {
        /// <summary>
        /// Adds one policy through this method instead of the plain IList Add.
        /// </summary>
        void AddPolicy(IAdlRulesPolicy policy);

        IAdlRulesPolicy GetForServicePackage(string servicePackageCode);
    }
}
