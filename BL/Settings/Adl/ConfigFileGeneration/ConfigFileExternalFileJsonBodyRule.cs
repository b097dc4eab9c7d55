/*
 * Abstract base for rule items read from an external JSON config file. Json.NET fills the mapped
 * properties: id, periodId, days of week, duration and delay with their units, device or group
 * flag, activity type and detections. The deserialization callback then derives GroupDeviceId and
 * resolves RuleType. RuleType comes from the raw "ruleType" string in _additionalData, a threshold
 * taken from delay, detections or duration, and the subclass's PanelServicePackages. An
 * unresolvable combination throws ConfigFileExternalFileException with RULE_TYPE_UNKNOWN.
 */
using LORRITOR.Zeus.Core.Model.Enums;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Linq;
using System.Runtime.Serialization;
using WeR.Infrastructure.Enums;
using WeR.Infrastructure.Enums.Adl;
using WeR.Infrastructure.Exceptions;
using WeR.Infrastructure.Interfaces.ConfigurationFileCreation;
using WeR.Infrastructure.Interfaces.Policies.Adl.Rules;

namespace BL.Settings.Adl.ConfigFileGeneration
{
    /// <summary>
    /// This class represents a child item in the json tree... it hold only the basic pieces every child item should include
    /// </summary>
    internal abstract class ConfigFileExternalFileJsonBodyRule : ConfigFileExternalFileJsonBodyItemBase
        , IAdlRuleDuration
        , IAdlRuleWeekdays
        , IAdlRuleDelay
        , IAdlRuleGroupDevice
        , IAdlRuleMaxDetections
    {
        /// <summary>
        /// Each subclass supplies the package set that takes part in resolving RuleType; it is
        /// excluded from the JSON.
        /// </summary>
        [JsonIgnore]
        protected abstract PanelServicePackages PanelServicePackages { get; }
        #region constructros
        /// <summary>
        /// Json.NET runs this constructor before populating properties. So int.MinValue stays only
        /// in numeric fields absent from the JSON, which lets GetThresholdValue tell a missing
        /// value from an explicit zero.
        /// </summary>
        protected ConfigFileExternalFileJsonBodyRule()
        {
            ActivityType = ActvtTypes.NONE_ZONE;
            DeviceId = int.MinValue;
            DurationValue = int.MinValue;
            DelayValue = int.MinValue;
            NumOfDetectionsValue = int.MinValue;
        }
        #endregion
        #region properties
        [JsonProperty(PropertyName = "id", Required = Required.Always)]
        public int Id { get; set; }
        [JsonProperty(PropertyName = "periodId", Required = Required.Always)]
        public int PeriodId { get; set; }
        [JsonIgnore]
        public ConfigFileExternalFileJsonBodyRuleTypeEnum RuleType { get; set; }
        [JsonConverter(typeof(DaysOfWeekFromStringArrayJsonConverter))]
        [JsonProperty(PropertyName = "daysOfWeek", Required = Required.Default)]
        public AdlRuleDayOfWeekEnum DaysOfWeek { get; set; }
        [JsonProperty(PropertyName = "duration", Required = Required.Default)]
        public int DurationValue { get; set; }
        [JsonConverter(typeof(StringEnumConverter))]
        [JsonProperty(PropertyName = "durationUnits", Required = Required.Default)]
        public AdlRuleDurationUnitsEnum DurationUnits { get; set; }
        [JsonProperty(PropertyName = "delay", Required = Required.Default)]
        public int DelayValue { get; set; }
        [JsonProperty(PropertyName = "delayUnits", Required = Required.Default)]
        [JsonConverter(typeof(StringEnumConverter))]
        public AdlRuleDurationUnitsEnum DelayUnits { get; set; }
        [JsonProperty(PropertyName = "isDeviceGroup", Required = Required.Default)]
        public bool IsGroup { get; set; }
        [JsonConverter(typeof(ActivityTypeFromDisplayStringJsonConverter))]
        [JsonProperty(PropertyName = "activityType", Required = Required.Default)]
        public ActvtTypes ActivityType { get; set; }
        [JsonProperty(PropertyName = "deviceId", Required = Required.Default)]
        public int DeviceId { get; set; }
        [JsonIgnore]
        public int GroupDeviceId { get; set; }
        [JsonProperty(PropertyName = "detections", Required = Required.Default)]
        public int NumOfDetectionsValue { get; set; }
        #endregion

        #region methods
        [OnDeserialized]
        internal void OnDeserializedMethod(StreamingContext context)
        {
            // The base class's post-deserialization step is called first, before _additionalData
            // is read below.
            OnDeserialized();

            // For a group, the numeric value of ActivityType stands in as the id; otherwise the
            // deviceId from the JSON is used.
            GroupDeviceId = IsGroup ? (int)ActivityType : DeviceId;

            string? ruleTypeString = _additionalData["ruleType"].Value<string>();
            int thresholdValue = GetThresholdValue();

            ConfigFileExternalFileJsonBodyRuleTypeEnum? ruleType = ConfigFileExternalFileJsonBodyRuleTypeEnumExt.ToConfigFileExternalFileJsonBodyRuleTypeEnum(ruleTypeString, thresholdValue, PanelServicePackages);
            if (!ruleType.HasValue)
            {
                // The details carry both resolver inputs, so an unknown combination can be traced
                // to its source values.
                throw new ConfigFileExternalFileException()
                {
                    ExternalFileParserResponseCodes = AdlConfigFileExternalFileParserResponseCodesEnum.RULE_TYPE_UNKNOWN,
                    AdditionalDetails = $"ruleType: {ruleTypeString}; thresholdValue: {thresholdValue}"
                };
            }
            RuleType = ruleType.Value;
        }
        /// <summary>
        /// Picks the first non-negative value in the order delay, detections, duration. With delay
        /// missing (int.MinValue), detections 3 and duration 10, it returns 3. A zero counts as
        /// present. If all three are missing, int.MinValue is handed to the resolver.
        /// </summary>
        private int GetThresholdValue()
        {
            if (DelayValue >= 0)
            {
                return DelayValue;
            }
            else if (NumOfDetectionsValue >= 0)
            {
                return NumOfDetectionsValue;
            }
            else if (DurationValue >= 0)
            {
                return DurationValue;
            }
            return int.MinValue;
        }

        #endregion
    }
}
