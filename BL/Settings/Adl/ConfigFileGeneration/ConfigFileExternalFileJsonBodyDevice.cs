namespace BL.Settings.Adl.ConfigFileGeneration
{
    using Newtonsoft.Json;
    using Newtonsoft.Json.Converters;
    using System.Runtime.Serialization;
    using WeR.Infrastructure.Enums;
    using WeR.Infrastructure.Interfaces.ConfigurationFileCreation;

    /// <summary>
    /// Represents a device that is included in the body of the
    /// external configuration file.
    /// </summary>
    internal class ConfigFileExternalFileJsonBodyDevice : ConfigFileExternalFileJsonBodyItemBase
    {
        //------------------------------------------------------------
        #region Private Constants And Static Data

        private static int DefaultSecurityZoneGroup = 1;

        #endregion

        //------------------------------------------------------------
        #region Private Attributes

        private ConfigFileExternalFileJsonBodyDeviceFamilyTypeEnum deviceFamily;
        private int deviceId;
        private ActvtTypes activityType;
        private int securityZoneGroup;
        private bool clearPossibleFall;
        private int? associatedDeviceId;
        private bool? bypass;
        private bool? bypassExtremeTemperature;
        private bool? enableLeds;
        private bool? answerCall;
        private bool? enableVoiceTriggering;
        private int? voiceDetectionScoreForOnePhrase;
        private int? voiceDetectionScoreForBothPhrases;
        private AdlConfigFileDeviceLocationTypeEnum? location;
        private bool? enableFallDetection;
        private AdlConfigFileDeviceSafetyStandardTypeEnum? safetyStandard;

        #endregion

        //------------------------------------------------------------
        #region Additions To Default Constructor

        /// <summary>
        /// Performs additional class initialization in addition to that
        /// which is done by the class's default constructor.
        /// </summary>
        public ConfigFileExternalFileJsonBodyDevice()
        {
            // False matches the DefaultValueHandling.Ignore setting on ClearPossibleFall, so a
            // freshly built device writes no clearPossibleFall field at all; only true is ever
            // serialized.
            this.ClearPossibleFall = false;
            // SecurityZoneGroup is JsonIgnore, so this default never reaches the JSON and is never
            // read back from it; after deserialization it stays at this value.
            this.SecurityZoneGroup = DefaultSecurityZoneGroup;
            // Null here together with DefaultValueHandling.Ignore keeps associatedDeviceId out of
            // the output until a caller sets it; note that Ignore would also drop an explicit 0.
            this.AssociatedDeviceId = null;
            // The cast of -1 is unchecked so a value outside the defined activity types can be
            // stored; because deviceId and activityType are Required.Always, this value only
            // reaches the JSON if a caller forgets to set the activity type.
            this.ActivityType = unchecked((ActvtTypes)(-1));
            // These optional settings start as null. Unlike the two properties above, they carry
            // no DefaultValueHandling.Ignore, so whether a null one is omitted or written as a
            // JSON null depends on the serializer settings used by the caller.
            this.Bypass = null;
            this.BypassExtremeTemperature = null;
            this.EnableLeds = null;
            this.AnswerCall = null;
            this.EnableVoiceTriggering = null;
            this.VoiceDetectionScoreForOnePhrase = null;
            this.VoiceDetectionScoreForBothPhrases = null;
            this.Location = null;
            this.EnableFallDetection = null;
            this.SafetyStandard = null;
        }

        #endregion

        //------------------------------------------------------------
        #region Public Properties

        /// <summary>
        /// Gets or sets the ADL device family.
        /// </summary>
        [JsonProperty("deviceFamily", Required = Required.Always)]
        [JsonConverter(typeof(StringEnumConverter))]
        public ConfigFileExternalFileJsonBodyDeviceFamilyTypeEnum DeviceFamily
        {
            // Required.Always makes deserialization throw when deviceFamily is missing or null,
            // and serialization throw if the value would be written as null; StringEnumConverter
            // writes the enum member name rather than its number.
            get { return this.deviceFamily; }
            set { this.deviceFamily = value; }
        }

        /// <summary>
        /// Gets or sets the device ID.
        /// </summary>
        [JsonProperty("deviceId", Required = Required.Always)]
        public int DeviceId
        {
            get { return this.deviceId; }
            set { this.deviceId = value; }
        }

        /// <summary>
        /// Gets or sets the activity type.
        /// </summary>
        [JsonProperty("activityType", Required = Required.Always)]
        [JsonConverter(typeof(ActivityTypeFromDisplayStringJsonConverter))]
        public ActvtTypes ActivityType
        {
            // The value is converted by ActivityTypeFromDisplayStringJsonConverter rather than
            // written as a number, so the JSON holds whatever text that converter produces for the
            // activity type.
            get { return this.activityType; }
            set { this.activityType = value; }
        }

        /// <summary>
        /// Gets or sets the security zone group the device is
        /// associated with.
        /// </summary>
        [JsonIgnore]
        public int SecurityZoneGroup
        {
            get { return this.securityZoneGroup; }
            set { this.securityZoneGroup = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether or not to clear fall
        /// alerts.
        /// </summary>
        [JsonProperty("clearPossibleFall", Required = Required.Default, DefaultValueHandling = DefaultValueHandling.Ignore)]
        public bool ClearPossibleFall
        {
            // With DefaultValueHandling.Ignore, false is omitted on write and a missing field
            // reads as false, so the two cases cannot be told apart after a round trip.
            get { return this.clearPossibleFall; }
            set { this.clearPossibleFall = value; }
        }

        /// <summary>
        /// Gets or sets the ID of an associated device
        /// </summary>
        [JsonProperty("associatedDeviceId", Required = Required.Default, DefaultValueHandling = DefaultValueHandling.Ignore)]
        public int? AssociatedDeviceId
        {
            // An absent associatedDeviceId deserializes to null; any value that is set, including
            // 0, must stay distinct from null for callers testing HasValue.
            get { return this.associatedDeviceId; }
            set { this.associatedDeviceId = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether or not to bypass sensors
        /// in the device.
        /// </summary>
        [JsonProperty("bypass", Required = Required.Default)]
        public bool? Bypass
        {
            get { return this.bypass; }
            set { this.bypass = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether or not to
        /// include environment sensor (temperature) bypass.
        /// </summary>
        [JsonProperty("bypassExtremeTemperature", Required = Required.Default)]
        public bool? BypassExtremeTemperature
        {
            get { return this.bypassExtremeTemperature; }
            set { this.bypassExtremeTemperature = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether or not, to
        /// include control of device's LEDs.
        /// </summary>
        [JsonProperty("enableLEDs", Required = Required.Default)]
        public bool? EnableLeds
        {
            get { return this.enableLeds; }
            set { this.enableLeds = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether or not, to
        /// include answer call.
        /// </summary>
        [JsonProperty("answerCall", Required = Required.Default)]
        public bool? AnswerCall
        {
            get { return this.answerCall; }
            set { this.answerCall = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether or not, to
        /// include voice triggering.
        /// </summary>
        [JsonProperty("enableVoiceTriggering", Required = Required.Default)]
        public bool? EnableVoiceTriggering
        {
            get { return this.enableVoiceTriggering; }
            set { this.enableVoiceTriggering = value; }
        }

        /// <summary>
        /// Gets or sets the voice detection score for one phrase.
        /// </summary>
        [JsonProperty("voiceDetectionScoreForOnePhrase", Required = Required.Default)]
        public int? VoiceDetectionScoreForOnePhrase
        {
            get { return this.voiceDetectionScoreForOnePhrase; }
            set { this.voiceDetectionScoreForOnePhrase = value; }
        }

        /// <summary>
        /// Gets or sets the voice detection score for both phrases.
        /// </summary>
        [JsonProperty("voiceDetectionScoreForBothPhrases", Required = Required.Default)]
        public int? VoiceDetectionScoreForBothPhrases
        {
            get { return this.voiceDetectionScoreForBothPhrases; }
            set { this.voiceDetectionScoreForBothPhrases = value; }
        }

        /// <summary>
        /// Gets or sets the resident location.
        /// </summary>
        [JsonProperty("location", Required = Required.Default)]
        [JsonConverter(typeof(StringEnumConverter))]
        public AdlConfigFileDeviceLocationTypeEnum? Location
        {
            // StringEnumConverter writes the member name, so renaming an enum member changes the
            // file format; a null location is left to the serializer's null handling.
            get { return this.location; }
            set { this.location = value; }
        }

        /// <summary>
        /// Gets or sets the value indicating whether fall detection
        /// is enabled.
        /// </summary>
        [JsonProperty("enableFallDetection", Required = Required.Default)]
        public bool? EnableFallDetection
        {
            get { return this.enableFallDetection; }
            set { this.enableFallDetection = value; }
        }

        /// <summary>
        /// Gets or sets the device safety standard.
        /// </summary>
        [JsonProperty("safetyStandard", Required = Required.Default)]
        [JsonConverter(typeof(StringEnumConverter))]
        public AdlConfigFileDeviceSafetyStandardTypeEnum? SafetyStandard
        {
            // As with Location, the member name is what appears in the file, and renaming a member
            // breaks existing files.
            get { return this.safetyStandard; }
            set { this.safetyStandard = value; }
        }

        #endregion

        //------------------------------------------------------------
        #region Methods

        /// <summary>
        /// Called when the deserialization of the instance has been completed.
        /// </summary>
        /// <param name="context">
        /// The streaming context containing information about the serialization context.
        /// </param>
        [OnDeserialized]
        internal void OnDeserializedMethod(StreamingContext context)
        {
            // The base class does the post-load work. Newtonsoft.Json calls this hook only because
            // of the OnDeserialized attribute and the StreamingContext signature, so renaming the
            // attribute or changing the parameter list stops the call silently.
            this.OnDeserialized();
        }

        #endregion
    }
}
