/*
 * Holds a device's software release details as a serializable event: device type, numeric version
 * parts, optional voice-file values, extra attributes and a batch identifier. ToString renders the
 * version for display and leaves out the micro part for certain devices. CalculateAttributes
 * builds an attribute collection from the container. It adds only the optional values that are
 * set, then the additional attributes. To build the entries it uses the GetAlertAttribute and
 * GetAdditionalAttributes helpers of the EHCP_EVENT_MESSAGE base class.
 */
using WeR.Infrastructure.Enums;
using WeR.Infrastructure.Enums.AdlEventModel;
using DEVICE_TYPE = WeR.Infrastructure.Enums.AdlEventModel.DEVICE_TYPE;
using WeR.Infrastructure.Interfaces.AdlEventModel;
using System.Collections.Generic;
using WeR.Infrastructure.Infrastructure.Ioc;

namespace BL.PanelDetections.Alert
{
    /// <summary>
    /// Complete Business class for EHCP_EVENT_RELEASE_INFORMATION
    /// </summary>
    [System.Serializable]
    public class EHCP_EVENT_RELEASE_INFORMATION : EHCP_EVENT_MESSAGE, IEHCP_EVENT_RELEASE_INFORMATION, IEHCP_EVENT_MESSAGE, IEHCP_Event_BatchIdentifier, IEHCP_Event_AttributeKeeper
    {
        #region Member Variables

        private DEVICE_TYPE _deviceType;
        private int _majorSoftwareVersion;
        private int _minorSoftwareVersion;
        private int _microSoftwareVersion;
        private int _buildVersion;
        private int _subBuildVersion;
        /// <summary>
        /// These nullable fields start as null. CalculateAttributes emits an attribute only for
        /// those that have been given a value, so null means the value was not reported and is left
        /// out of the collection.
        /// </summary>
        private int? _subVersion =null;
        private int? _structureOfVoiceFile =null;
        private int? _phraseVersion =null;
        private int? _languageCode =null;
        private int? _recording =null;
        private PanelInformationRecordAttributeTypeEnum _attributeType;
        /// <summary>
        /// No initializer, so this stays null until assigned; CalculateAttributes checks for null
        /// before expanding it, so a missing list yields no extra attributes rather than an
        /// exception.
        /// </summary>
        private List<KeyValuePair<AlertAttributeTypeEnum, string>> _additionalAttributes;
        private int _batchIdentifier;

        #endregion

        #region Constructor

        /// <summary>
        /// default constructor
        /// </summary>
        /// <exclude />
        public EHCP_EVENT_RELEASE_INFORMATION()
        {
            // Sets the batch to 0 through the property; this matches the int default, so a new
            // event belongs to batch 0 until a caller assigns another value.
            this.BatchIdentifier=0;
        }

        #endregion

        #region Public Properties

        /// <exclude />
        public DEVICE_TYPE deviceType
        {
            get { return this._deviceType; }
            set { this._deviceType = value; }
        }

        /// <exclude />
        public int majorSoftwareVersion
        {
            get { return this._majorSoftwareVersion; }
            set { this._majorSoftwareVersion = value; }
        }

        /// <exclude />
        public int minorSoftwareVersion
        {
            get { return this._minorSoftwareVersion; }
            set { this._minorSoftwareVersion = value; }
        }

        /// <exclude />
        public int microSoftwareVersion
        {
            get { return this._microSoftwareVersion; }
            set { this._microSoftwareVersion = value; }
        }

        /// <exclude />
        public int BuildVersion
        {
            get { return this._buildVersion; }
            set { this._buildVersion = value; }
        }

        /// <exclude />
        public int SubBuildVersion
        {
            get { return this._subBuildVersion; }
            set { this._subBuildVersion = value; }
        }

        /// <exclude />
        public int? SubVersion
        {
            get { return this._subVersion; }
            set { this._subVersion = value; }
        }

        /// <exclude />
        public int? StructureOfVoiceFile
        {
            get { return this._structureOfVoiceFile; }
            set { this._structureOfVoiceFile = value; }
        }

        /// <exclude />
        public int? PhraseVersion
        {
            get { return this._phraseVersion; }
            set { this._phraseVersion = value; }
        }

        /// <exclude />
        public int? LanguageCode
        {
            get { return this._languageCode; }
            set { this._languageCode = value; }
        }

        /// <exclude />
        public int? Recording
        {
            get { return this._recording; }
            set { this._recording = value; }
        }

        /// <exclude />
        public PanelInformationRecordAttributeTypeEnum AttributeType
        {
            get { return this._attributeType; }
            set { this._attributeType = value; }
        }

        /// <summary>
        /// Overriden ToString method to provide better Debug
        /// </summary>
        /// <returns>string</returns>
        /// <exclude />
        public override string ToString()
        {
            // Only Blackville devices, and Winmate devices whose attribute type is
            // WinMateBT1730ATStudent, get the short two-part form; every other device/attribute
            // combination falls through to the three-part form below.
            if ((deviceType == global::WeR.Infrastructure.Enums.AdlEventModel.DEVICE_TYPE.Blackville) || (
                        deviceType == global::WeR.Infrastructure.Enums.AdlEventModel.DEVICE_TYPE.Winmate 
                        && AttributeType == PanelInformationRecordAttributeTypeEnum.WinMateBT1730ATStudent))
            {
                // Minor is padded to at least two digits, so major 3 and minor 5 give "v3.05"; the
                // micro version is ignored even when set.
                return string.Format("v{0}.{1:00}", majorSoftwareVersion, minorSoftwareVersion);
            }
            // Major 3, minor 5, micro 12 gives "v3.05.12"; a minor above 99 prints in full, e.g.
            // 123 gives "v3.123.12", and micro is not padded.
            return string.Format("v{0}.{1:00}.{2}", majorSoftwareVersion, minorSoftwareVersion, microSoftwareVersion);
        }

        /// <summary>
        /// Gets/sets AdditionalAttributes
        /// </summary>
        /// <exclude />
        public List<KeyValuePair<AlertAttributeTypeEnum, string>> AdditionalAttributes
        {
            get { return this._additionalAttributes; }
            set { this._additionalAttributes = value; }
        }

        /// <exclude />
        public IAlertAttributeCollection CalculateAttributes()
        {
            // The collection is resolved from the IoC container on every call rather than stored
            // on the event, so each call builds its result from the current property values.
            IAlertAttributeCollection alertAttributes = global::WeR.Infrastructure.Infrastructure.Ioc.IocManager.Instance.Resolve<IAlertAttributeCollection>();
            // The four optional values are added in a fixed order through AddOrUpdateAttribute,
            // each converted to text with int.ToString, before any additional attributes.
            if (StructureOfVoiceFile.HasValue)
                alertAttributes.AddOrUpdateAttribute(GetAlertAttribute(AlertAttributeTypeEnum.StructureOfVoiceFile, StructureOfVoiceFile.Value.ToString()));
            if (PhraseVersion.HasValue)
                alertAttributes.AddOrUpdateAttribute(GetAlertAttribute(AlertAttributeTypeEnum.PhraseVersion, PhraseVersion.Value.ToString()));
            if (LanguageCode.HasValue)
                alertAttributes.AddOrUpdateAttribute(GetAlertAttribute(AlertAttributeTypeEnum.LanguageCode, LanguageCode.Value.ToString()));
            if (Recording.HasValue)
                alertAttributes.AddOrUpdateAttribute(GetAlertAttribute(AlertAttributeTypeEnum.Recording, Recording.Value.ToString()));
            if (AdditionalAttributes != null)
            {
                // Additional attributes go in after the fixed ones via AddRange; whether an entry
                // of the same type as one added above is kept twice or replaced depends on the
                // collection implementation, not on this method.
                alertAttributes.AddRange(GetAdditionalAttributes(AdditionalAttributes));
            }

            return alertAttributes;
        }
        #endregion

        #region BatchIdentifier Property 

        /// <summary>
        /// Batch identifier to signify which incoming requests were in the same batch at the same time.
        /// </summary>
        /// <exclude />
        public int BatchIdentifier
        {
            get { return this._batchIdentifier; }
            set { this._batchIdentifier = value; }
        }

        #endregion
    }
}
