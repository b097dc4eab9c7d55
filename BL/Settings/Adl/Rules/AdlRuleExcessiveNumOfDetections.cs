using System;
using WeR.Infrastructure.Enums.Adl;
using WeR.Infrastructure.Interfaces.Policies.Adl.Rules;

namespace BL.Settings.Adl.Rules
{
    /// <summary>
    /// Class AdlRuleExcessiveNumOfDetections that implements IAdlRuleExcessiveNumOfDetections
    /// </summary>
    /// <seealso cref="IAdlRuleExcessiveNumOfDetections" />
    public class AdlRuleExcessiveNumOfDetections : IAdlRuleExcessiveNumOfDetections
    {
        #region IAdlRuleExcessiveNumOfDetections

        #region IAdlRuleBase

        /// <summary>
        /// Gets or sets the system identifier.
        /// </summary>
        /// <value>The system identifier.</value>
        public Guid SystemId { get; set; }

        /// <summary>
        /// Gets or sets the identifier.
        /// </summary>
        /// <value>The identifier.</value>
        public int Id { get; set; }

        /// <summary>
        /// Gets the type of the logical rule.
        /// </summary>
        /// <value>The type of the logical rule.</value>
        public AdlRuleTypeEnum LogicalRuleType => AdlRuleTypeEnum.ExcessiveNumOfDetections;

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>The name.</value>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="AdlRuleExcessiveNumOfDetections"/> is enabled.
        /// </summary>
        /// <value><c>true</c> if enabled; otherwise, <c>false</c>.</value>
        public bool Enabled { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="AdlRuleExcessiveNumOfDetections"/> is editable.
        /// </summary>
        /// <value><c>true</c> if editable; otherwise, <c>false</c>.</value>
        public bool Editable { get; set; }

        #endregion IAdlRuleBase

        #region IAdlRuleBaseWithPeriod

        /// <summary>
        /// Gets or sets the period.
        /// </summary>
        /// <value>The period.</value>
        public IAdlRuleSystemId PeriodId { get; set; }

        #endregion IAdlRuleBaseWithPeriod

        #region IAdlRuleMaxDetections

        /// <summary>
        /// Gets or sets the number of detections value.
        /// </summary>
        /// <value>The number of detections value.</value>
        public int NumOfDetectionsValue { get; set; }

        #endregion IAdlRuleMaxDetections

        #region IAdlRuleGroupDevice

        /// <summary>
        /// Gets or sets a value indicating whether this instance is group.
        /// </summary>
        /// <value><c>true</c> if this instance is group; otherwise, <c>false</c>.</value>
        public bool IsGroup { get; set; }

        /// <summary>
        /// Gets or sets the group device identifier.
        /// When IsGroup is false : personId
        /// When IsGroup is true  : groupId
        /// </summary>
        /// <value>The group device identifier.</value>
        public int GroupDeviceId { get; set; }

        /// <summary>
        /// Gets or sets the rule definition type.
        /// </summary>
        /// <value>The rule definition type.</value>
        public AdlRuleDefinitionTypeEnum RuleDefinitionType { get; set; }

        #endregion IAdlRuleGroupDevice

        #endregion IAdlRuleExcessiveNumOfDetections
    }
}
