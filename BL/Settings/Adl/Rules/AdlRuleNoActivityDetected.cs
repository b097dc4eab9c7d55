/*
 * A plain settings object for a rule of the no-activity-detected kind: each property reads and
 * writes its own private field, with no validation and no link between properties, and only the
 * rule type is fixed.
 */
using System;
using WeR.Infrastructure;
using WeR.Infrastructure.Interfaces.Policies.Adl.Rules;
using WeR.Infrastructure.Enums.Adl;

namespace BL.Settings.Adl.Rules
{
    public class AdlRuleNoActivityDetected : IAdlRuleNoActivityDetected
    {
        #region Properties
        private Guid systemId;
        public Guid SystemId
        {
            get
            {
                return systemId;
            }
           set
            {
                systemId = value;
            }
        }
        private int id;
        public int Id
        {
            get
            {
                return id;
            }
            set
            {
                id = value;
            }
        }
        /// <summary>
        /// Computed on each read rather than stored, so it stays NoActivityDetected whatever the
        /// other properties hold.
        /// </summary>
        public AdlRuleTypeEnum LogicalRuleType => AdlRuleTypeEnum.NoActivityDetected;

        private string name;
        public string Name
        {
            get
            {
                return name;
            }
            set
            {
                name = value;
            }
        }

        private bool enabled;
        public bool Enabled
        {
            get
            {
                return enabled;
            }
            set
            {
                enabled = value;
            }
        }

        private bool editable;
        public bool Editable
        {
            get
            {
                return editable;
            }
            set
            {
                editable = value;
            }
        }
        /// <summary>
        /// Kept as the interface type, not a Guid; the setter accepts null without checking.
        /// </summary>
        private IAdlRuleSystemId periodId;
        public IAdlRuleSystemId PeriodId
        {
            get
            {
                return periodId;
            }
            set
            {
                periodId = value;
            }
        }
        /// <summary>
        /// The field shares its name with the setter's implicit value parameter, which is why the
        /// setter writes this.value; without the qualifier the parameter would be assigned to
        /// itself and the field would keep its old value.
        /// </summary>
        private int value;
        public int DurationValue
        {
            get
            {
                return value;
            }
            set
            {
                this.value = value;
            }
        }
        /// <summary>
        /// The units are stored apart from DurationValue, and nothing checks that a value cast into
        /// the enum is a defined member.
        /// </summary>
        private AdlRuleDurationUnitsEnum units;
        public AdlRuleDurationUnitsEnum DurationUnits
        {
            get
            {
                return units;
            }
            set
            {
                units = value;
            }
        }
        private bool isGroup;
        public bool IsGroup
        {
            get
            {
                return isGroup;
            }
            set
            {
                isGroup = value;
            }
        }
        /// <summary>
        /// The setter does not read or change IsGroup, so a device id can be kept while IsGroup is
        /// false.
        /// </summary>
        private int groupDeviceId;
        public int GroupDeviceId
        {
            get
            {
                return groupDeviceId;
            }
            set
            {
                groupDeviceId = value;
            }
        }
        /// <summary>
        /// Until it is set, this holds the enum's zero value, as every unset field here holds its
        /// type's default.
        /// </summary>
        private AdlRuleDefinitionTypeEnum adlRuleDefinitionType;
        public AdlRuleDefinitionTypeEnum RuleDefinitionType
        {
            get
            {
                return adlRuleDefinitionType;
            }
            set
            {
                adlRuleDefinitionType = value;
            }
        }
        #endregion

    }
}
