/*
 * Serializable class that carries a single settable Guid as an IAdlRuleSystemId implementation.
 */
using System;
using WeR.Infrastructure.Interfaces.Policies.Adl.Rules;

namespace BL.Settings.Adl.Rules
{
    [Serializable]
    public class AdlRuleSystemId : IAdlRuleSystemId
    {
        public Guid SystemId { get; set; }
    }
}
