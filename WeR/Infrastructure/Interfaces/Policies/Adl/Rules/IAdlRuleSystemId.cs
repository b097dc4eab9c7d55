/*
 * The Guid identity that both rules and periods carry, through which a rule links to its period.
 */
using System;

namespace WeR.Infrastructure.Interfaces.Policies.Adl.Rules
{
    public interface IAdlRuleSystemId
    {
        Guid SystemId { get; set; }
    }
}
