/*
 * Holds a policy's list of limit rules and copies it on demand. Clone goes through the private
 * constructor, which fills a fresh list with each source rule's own Clone() result.
 */
using System.Collections.Generic;
using System.Linq;
using WeR.Infrastructure.Interfaces.Policies.Adl.Rules;

namespace BL.Settings.Adl.Rules
{
    public class AdlRulesPolicyRulesLimitations : IAdlRulesPolicyRulesLimitations
    {

        #region Ctors -------------------------------------------------------------

        public AdlRulesPolicyRulesLimitations()
        {
            // initialize the list
            RulesLimitations = new List<IAdlRulesLimitBase>();
        }

        /// <summary>
        /// Chaining to this() creates the empty list first; without it, RulesLimitations would be
        /// null when AddRange runs.
        /// </summary>
        private AdlRulesPolicyRulesLimitations(IAdlRulesPolicyRulesLimitations rulesLimitations) : this()
        {
            // The copy holds the cloned rules, not the source's rule objects. An empty source list
            // gives an empty copy.
            RulesLimitations.AddRange(rulesLimitations.RulesLimitations.Select(o => o.Clone()));
        }

        #endregion

        #region Implementation of IAdlRulesPolicyRulesLimitations

        /// <summary>
        /// see <see cref="IAdlRulesLimitBase"/> for each rule definitrion
        /// </summary>
        public List<IAdlRulesLimitBase> RulesLimitations { get; set; }

        /// <inheritdoc />
        public IAdlRulesPolicyRulesLimitations Clone()
        {
            return new AdlRulesPolicyRulesLimitations(this);
        }

        #endregion
    }
}
