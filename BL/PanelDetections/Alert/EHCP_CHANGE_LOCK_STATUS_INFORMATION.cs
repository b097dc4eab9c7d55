/*
 * Turns a panel event's fixed-width EventData string into the fields of a door-lock status-change
 * alert and then exposes them as alert attributes. LoadFromMessage fills the private fields by
 * slicing the string at fixed offsets, and CalculateAttributes reads those same fields back as
 * text, so it should run after parsing or it reports default values. AdditionalAttributes is the
 * only value set from outside, and it is appended after the fixed attributes.
 */
namespace BL.PanelDetections.Alert
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;
    using WeR.Infrastructure.Enums;
    using WeR.Infrastructure.Enums.AdlEventModel;
    using WeR.Infrastructure.Infrastructure.Ioc;
    using WeR.Infrastructure.Interfaces.AdlEventModel;
    using WeR.Infrastructure.Interfaces.Parsing;

    [DataContract]
    [Serializable]
    public class EHCP_CHANGE_LOCK_STATUS_INFORMATION : EHCP_EVENT_MESSAGE, IEHCP_CHANGE_LOCK_STATUS_INFORMATION
    {
        private List<KeyValuePair<AlertAttributeTypeEnum, string>>? _additionalAttributes;
        private string? _commandId;
        private DoorLockEventCauseEnum _doorLockEventCause;
        private DoorLockState _doorLockState;
        private ChangeLockStatusResultEnum _changeLockStatusResult;
        private ChangeLockStatusReasonEnum _reasonCode;
        private int? _ruleId;

        public List<KeyValuePair<AlertAttributeTypeEnum, string>>? AdditionalAttributes
        {
            get
            {
                return _additionalAttributes;
            }

            set
            {
                _additionalAttributes = value;
            }
        }

        private string? CommandId
        {
            get
            {
                return _commandId;
            }

            set
            {
                _commandId = value;
            }
        }

        private DoorLockEventCauseEnum DoorLockEventCause
        {
            get
            {
                return _doorLockEventCause;
            }

            set
            {
                _doorLockEventCause = value;
            }
        }

        private DoorLockState DoorLockState
        {
            get
            {
                return _doorLockState;
            }

            set
            {
                _doorLockState = value;
            }
        }

        private ChangeLockStatusResultEnum ChangeLockStatusResult
        {
            get
            {
                return _changeLockStatusResult;
            }

            set
            {
                _changeLockStatusResult = value;
            }
        }

        private ChangeLockStatusReasonEnum ReasonCode
        {
            get
            {
                return _reasonCode;
            }

            set
            {
                _reasonCode = value;
            }
        }

        private int? RuleId
        {
            get
            {
                return _ruleId;
            }

            set
            {
                _ruleId = value;
            }
        }

        /// <summary>
        /// Builds a fresh collection from the IoC container and adds the six parsed fields as
        /// strings. Enum values use ToString, so a number with no matching enum member comes out as
        /// digits rather than a name. CommandId stays null when the parsed data was empty.
        /// </summary>
        public IAlertAttributeCollection? CalculateAttributes()
        {
            IAlertAttributeCollection retVal;

            retVal = IocManager.Instance.Resolve<IAlertAttributeCollection>();
            retVal.AddOrUpdateAttribute(GetAlertAttribute(AlertAttributeTypeEnum.COMMAND_ID, CommandId));
            retVal.AddOrUpdateAttribute(GetAlertAttribute(AlertAttributeTypeEnum.COMMAND_TYPE, DoorLockEventCause.ToString()));
            retVal.AddOrUpdateAttribute(GetAlertAttribute(AlertAttributeTypeEnum.LOCK_STATE, DoorLockState.ToString()));
            retVal.AddOrUpdateAttribute(GetAlertAttribute(AlertAttributeTypeEnum.STATUS_REASON, ReasonCode.ToString()));
            retVal.AddOrUpdateAttribute(GetAlertAttribute(AlertAttributeTypeEnum.STATUS, ChangeLockStatusResult.ToString()));
            retVal.AddOrUpdateAttribute(GetAlertAttribute(AlertAttributeTypeEnum.RULE_ID, RuleId.ToString()));
            // Extra attributes are added with AddRange instead of AddOrUpdateAttribute, after the
            // fixed ones.
            if (AdditionalAttributes != null)
            {
                retVal.AddRange(GetAdditionalAttributes(AdditionalAttributes));
            }
            return retVal;
        }

        protected override void LoadFromMessage(EventMessageParserInputDto input)
        {
            // The event type is set before the data check, so it is recorded even when EventData
            // is empty and every other field keeps its default.
            ehcpEvent = EHCP_EVENT.EHCP_CHANGE_LOCK_STATUS_INFORMATION;
            if (!string.IsNullOrEmpty(input.EventData))
            {
                // The layout is: chars 0–7 command id, 8–9 decimal cause, 10 lock flag, 11–12 hex
                // result, 13–14 hex reason, 15–16 hex rule id. A string shorter than 17 characters
                // makes Substring throw. For example, "00000042" + "03" + "1" + "00" + "0A" + "05"
                // gives cause 3, Unlocked, and the last three pairs go to ParseHexLevel.
                CommandId = input.EventData.Substring(0, 8);
                // The cause is parsed as decimal, unlike the later hex pairs, so non-digit
                // characters here throw FormatException.
                DoorLockEventCause = (DoorLockEventCauseEnum)int.Parse(input.EventData.Substring(8, 2));
                // Only "1" means Unlocked; every other character, "0" included, gives Locked.
                DoorLockState = input.EventData.Substring(10, 1) == "1" ? DoorLockState.Unlocked : DoorLockState.Locked;

                int? nullableLevel = PanelEventHexParserHelper.ParseHexLevel(input.EventData.Substring(11, 2));
                // If ParseHexLevel returns null, reading .Value throws InvalidOperationException.
                // RuleId below keeps the nullable result instead.
                ChangeLockStatusResult = (ChangeLockStatusResultEnum)nullableLevel.Value;
                nullableLevel = PanelEventHexParserHelper.ParseHexLevel(input.EventData.Substring(13, 2));
                ReasonCode = (ChangeLockStatusReasonEnum)nullableLevel.Value;

                RuleId = PanelEventHexParserHelper.ParseHexLevel(input.EventData.Substring(15, 2));
            }
        }
    }
}
