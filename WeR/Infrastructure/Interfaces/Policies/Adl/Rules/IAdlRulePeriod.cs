/*
 * A named, editable time span with start and end times, a 24-hour flag and its own definition
 * type.
 */
using System;
using WeR.Infrastructure.Enums.Adl;

namespace WeR.Infrastructure.Interfaces.Policies.Adl.Rules
{
    /// <summary>
    /// The period an ADL rule covers.
    /// </summary>
    public interface IAdlRulePeriod : IAdlRuleSystemId
    {
        /// <summary>
        /// Id and SystemId are separate identities, and rules point at a period through SystemId.
        /// </summary>
        int Id { get; set; }

        string Name { get; set; }

        bool Is24Hours { get; set; }

        DateTime StartTime { get; set; }

        DateTime EndTime { get; set; }

        bool Editable { get; set; }

        AdlRuleDefinitionTypeEnum PeriodDefinitionType { get; set; }
    }
}
