/*
 * Holds one named rule period; when Is24Hours is set, start and end times read as fixed constants
 * instead of stored values.
 */
using PostSharp.Patterns.Diagnostics;
using System;
using WeR.Infrastructure.Enums.Adl;
using WeR.Infrastructure.Interfaces.Policies.Adl.Rules;

namespace BL.Settings.Adl.Rules {
    [Serializable]
    public class AdlRulePeriod : IAdlRulePeriod, IAdlRuleSystemId {
        /// <summary>
        /// Both constants are the same midnight, so a 24-hour period reads with its start equal to
        /// its end.
        /// </summary>
        static readonly DateTime StartTimeFor24Hours = new DateTime(2000, 1, 1, 0, 0, 0, 0);
        static readonly DateTime EndTimeFor24Hours = new DateTime(2000, 1, 1, 0, 0, 0, 0);
        DateTime _startTime;
        DateTime _endTime;

        public int Id { [Log] get; [Log] set; }

        public Guid SystemId { [Log] get; [Log] set; }

        public string Name { [Log] get; [Log] set; }

        public bool Is24Hours { [Log] get; [Log] set; }

        /// <summary>
        /// The setter stores the value even while Is24Hours is set, so clearing the flag brings the
        /// stored time back.
        /// </summary>
        public DateTime StartTime { [Log] get => Is24Hours ? StartTimeFor24Hours : _startTime; [Log] set => _startTime = value; }

        public DateTime EndTime { [Log] get => Is24Hours ? EndTimeFor24Hours : _endTime; [Log] set => _endTime = value; }

        public bool Editable { [Log] get;[Log] set; }

        public AdlRuleDefinitionTypeEnum PeriodDefinitionType { [Log] get;[Log] set; }
    }
}
