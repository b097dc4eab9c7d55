/*
 * Abstract base for rule limits that stores only a settable rule type. Each subclass supplies its
 * own limit type and Clone.
 */
using WeR.Infrastructure.Enums.Adl;
using WeR.Infrastructure.Interfaces.Policies.Adl.Rules;

namespace BL.Settings.Adl.Rules
{
    public abstract class AdlRulesLimitBase : IAdlRulesLimitBase
    {

        private AdlRuleTypeEnum ruleType;

        public abstract AdlRulePolicyLimitTypesEnum LimitType { get; }

        public AdlRuleTypeEnum RuleType
        {
            get { return ruleType; }
            set { ruleType = value; }
        }

        public abstract IAdlRulesLimitBase Clone();

        protected AdlRulesLimitBase()
        {

        }

        /// <summary>
        /// Copy constructor for subclass Clone implementations. It carries over only RuleType, so
        /// any further state is left to the subclass.
        /// </summary>
        protected AdlRulesLimitBase(IAdlRulesLimitBase item)
            : this()
        {
            RuleType = item.RuleType;
        }
    }
}
