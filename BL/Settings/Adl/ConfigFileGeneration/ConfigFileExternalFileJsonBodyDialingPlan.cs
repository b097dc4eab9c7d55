/*
 * Turns the dialing-plan section of an external JSON config file into a list of dialing-plan
 * items. Newtonsoft fills up to eight optional entries, six dial sequences and two single dials.
 * Once deserialization finishes, each entry that is present gets a fixed id and sequence type.
 * ToAdlConfigFileDataDialingPlan then converts the entries that are present into the data items,
 * so it expects deserialization to have run first.
 */
using Newtonsoft.Json;
using System.Runtime.Serialization;
using System.Collections.Generic;
using WeR.Infrastructure.Interfaces.ConfigurationFileCreation;

namespace BL.Settings.Adl.ConfigFileGeneration
{
    internal class ConfigFileExternalFileJsonBodyDialingPlan : ConfigFileExternalFileJsonBodyItemBase
    {
        /// <summary>
        /// Required.Default lets each key be missing or null in the JSON, which leaves the property
        /// null; every later step skips null entries.
        /// </summary>
        [JsonProperty("receiverKeepAlive", Required = Required.Default)]
        public ConfigFileExternalFileJsonBodyDialingDialSequence ReceiverKeepAlive { get; set; }

        [JsonProperty("receiverEvents", Required = Required.Default)]
        public ConfigFileExternalFileJsonBodyDialingDialSequence ReceiverEvents { get; set; }

        [JsonProperty("careAtHomeEvents", Required = Required.Default)]
        public ConfigFileExternalFileJsonBodyDialingDialSequence CareAtHomeEvents { get; set; }

        [JsonProperty("media", Required = Required.Default)]
        public ConfigFileExternalFileJsonBodyDialingDialSequence Media { get; set; }

        /// <summary>
        /// Stun and FailSafeNumber use the single-dial type, so they go through the second overload
        /// and convert with ToAdlConfigFileDataDialingSingleDial.
        /// </summary>
        [JsonProperty("stun", Required = Required.Default)]
        public ConfigFileExternalFileJsonBodyDialingSingleDial Stun { get; set; }

        [JsonProperty("careAtHomeInformation", Required = Required.Default)]
        public ConfigFileExternalFileJsonBodyDialingDialSequence CareAtHomeInformation { get; set; }

        [JsonProperty("debugPrinting", Required = Required.Default)]
        public ConfigFileExternalFileJsonBodyDialingDialSequence DebugPrinting { get; set; }

        [JsonProperty("failSafeNumber", Required = Required.Default)]
        public ConfigFileExternalFileJsonBodyDialingSingleDial FailSafeNumber { get; set; }

        /// <summary>
        /// Newtonsoft calls this after every property is set, so all entries already present can be
        /// tagged in one pass.
        /// </summary>
        [OnDeserialized]
        internal void OnDeserializedMethod(StreamingContext context)
        {
            // The base class handles its own post-deserialization work before the entries are
            // tagged.
            base.OnDeserialized();
            // Each entry has a fixed id and type that do not follow declaration order:
            // CareAtHomeInformation is 1, Media 2, ReceiverKeepAlive 3, up to Stun 8.
            SetDialSequenceAdditionalProps(ReceiverKeepAlive, 3, AdlConfigFileDialerPlanSequenceTypeEnum.Keepalive);
            SetDialSequenceAdditionalProps(ReceiverEvents, 4, AdlConfigFileDialerPlanSequenceTypeEnum.Receiver);
            SetDialSequenceAdditionalProps(CareAtHomeEvents, 5, AdlConfigFileDialerPlanSequenceTypeEnum.CareAtHome);
            SetDialSequenceAdditionalProps(Media, 2, AdlConfigFileDialerPlanSequenceTypeEnum.Other);
            SetDialSequenceAdditionalProps(CareAtHomeInformation, 1, AdlConfigFileDialerPlanSequenceTypeEnum.CarePlanText);
            SetDialSequenceAdditionalProps(DebugPrinting, 7, AdlConfigFileDialerPlanSequenceTypeEnum.DebugPrint);
            SetDialSequenceAdditionalProps(Stun, 8, AdlConfigFileDialerPlanSequenceTypeEnum.Stun);
            SetDialSequenceAdditionalProps(FailSafeNumber, 6, AdlConfigFileDialerPlanSequenceTypeEnum.FailSafe);
        }

        /// <summary>
        /// An absent entry stays null and gets no id, so a gap such as a missing 5 is possible.
        /// </summary>
        private void SetDialSequenceAdditionalProps(ConfigFileExternalFileJsonBodyDialingDialSequence dialSequence, int id, AdlConfigFileDialerPlanSequenceTypeEnum sequenceType)
        {
            if (dialSequence != null)
                dialSequence.SetAdditionalProps(id, sequenceType);
        }

        /// <summary>
        /// Same as the sequence overload but for single dials; overload resolution picks it from
        /// the property's static type.
        /// </summary>
        private void SetDialSequenceAdditionalProps(ConfigFileExternalFileJsonBodyDialingSingleDial singleDial, int id, AdlConfigFileDialerPlanSequenceTypeEnum sequenceType)
        {
            if (singleDial != null)
                singleDial.SetAdditionalProps(id, sequenceType);
        }

        /// <summary>
        /// Items are added in property order, not id order. With every entry present the list runs
        /// 3, 4, 5, 2, 8, 1, 7, 6.
        /// </summary>
        public List<AdlConfigFileDataDialingPlanItemBase> ToAdlConfigFileDataDialingPlan()
        {
            {
                List<AdlConfigFileDataDialingPlanItemBase> val = new List<AdlConfigFileDataDialingPlanItemBase>();
                if (ReceiverKeepAlive != null)
                {
                    val.Add(ReceiverKeepAlive.ToAdlConfigFileDataDialingSequence());
                }

                if (ReceiverEvents != null)
                {
                    val.Add(ReceiverEvents.ToAdlConfigFileDataDialingSequence());
                }

                if (CareAtHomeEvents != null)
                {
                    val.Add(CareAtHomeEvents.ToAdlConfigFileDataDialingSequence());
                }

                if (Media != null)
                {
                    val.Add(Media.ToAdlConfigFileDataDialingSequence());
                }

                if (Stun != null)
                {
                    val.Add(Stun.ToAdlConfigFileDataDialingSingleDial());
                }

                if (CareAtHomeInformation != null)
                {
                    val.Add(CareAtHomeInformation.ToAdlConfigFileDataDialingSequence());
                }

                if (DebugPrinting != null)
                {
                    val.Add(DebugPrinting.ToAdlConfigFileDataDialingSequence());
                }

                if (FailSafeNumber != null)
                {
                    val.Add(FailSafeNumber.ToAdlConfigFileDataDialingSingleDial());
                }

                // If every entry is null, an empty list is returned rather than null.
                return val;
            }
        }
    }
}
