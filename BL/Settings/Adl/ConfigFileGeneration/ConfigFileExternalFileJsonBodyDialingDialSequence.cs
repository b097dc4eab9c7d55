/*
 * Holds one dial sequence read from JSON: an ordered list of integers and an optional attempt
 * count. Id and SequenceType are not part of the JSON and are filled in afterwards through
 * SetAdditionalProps. After deserialization the object hands off to the base class's
 * OnDeserialized, and ToAdlConfigFileDataDialingSequence copies every value, including the
 * inherited Operation, into the data object.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using System.Runtime.Serialization;
using PostSharp.Patterns.Diagnostics;
using WeR.Infrastructure.Interfaces.ConfigurationFileCreation;

namespace BL.Settings.Adl.ConfigFileGeneration
{
    internal class ConfigFileExternalFileJsonBodyDialingDialSequence : ConfigFileExternalFileJsonBodyItemBase
    {
        int _id;
        AdlConfigFileDialerPlanSequenceTypeEnum _sequenceType;
        List<int> _sequence;
        int? _numberOfAttempts;

        /// <summary>
        /// Sequence starts as an empty list, so JSON without "sequence" leaves it empty rather than
        /// null. Required.Default still accepts an explicit null, which replaces the list.
        /// </summary>
        public ConfigFileExternalFileJsonBodyDialingDialSequence()
        {
            NumberOfAttempts = null;
            Sequence = new List<int>();
        }

        [Log(AttributePriority = 1)]
        internal void SetAdditionalProps(int id, AdlConfigFileDialerPlanSequenceTypeEnum sequenceType)
        {
            Id = id;
            SequenceType = sequenceType;
        }

        [JsonIgnore]
        public int Id
        {
            [Log(AttributeExclude = true)]
            get
            {
                return _id;
            }
            [Log(AttributeExclude = true)]
            private set
            {
                _id = value;
            }
        }

        [JsonIgnore]
        public AdlConfigFileDialerPlanSequenceTypeEnum SequenceType
        {
            [Log(AttributeExclude = true)]
            get
            {
                return _sequenceType;
            }
            [Log(AttributeExclude = true)]
            private set
            {
                _sequenceType = value;
            }
        }

        [JsonProperty("sequence", Required = Required.Default)]
        public List<int> Sequence
        {
            [Log(AttributeExclude = true)]
            get
            {
                return _sequence;
            }
            [Log(AttributeExclude = true)]
            set
            {
                _sequence = value;
            }
        }

        /// <summary>
        /// Stays null when the JSON omits "numberOfAttempts" or gives it as null.
        /// </summary>
        [JsonProperty("numberOfAttempts", Required = Required.Default)]
        public int? NumberOfAttempts
        {
            [Log(AttributeExclude = true)]
            get
            {
                return _numberOfAttempts;
            }
            [Log(AttributeExclude = true)]
            set
            {
                _numberOfAttempts = value;
            }
        }

        /// <summary>
        /// Json.NET calls this after it has filled the JSON-bound properties.
        /// </summary>
        [OnDeserialized]
        [Log(AttributePriority = 1)]
        internal void OnDeserializedMethod(StreamingContext context) => OnDeserialized();
        /// <summary>
        /// Call this only after SetAdditionalProps. Otherwise Id is 0 and SequenceType holds the
        /// enum's default value.
        /// </summary>
        public AdlConfigFileDataDialingPlanDialSequence ToAdlConfigFileDataDialingSequence()
        {
            return new AdlConfigFileDataDialingPlanDialSequence()
            {
                Operation = Operation,
                Id = Id,
                SequenceType = SequenceType,
                Sequence = Sequence,
                NumberOfAttempts = NumberOfAttempts
            };
        }
    }
}
