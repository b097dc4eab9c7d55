/*
 * Holds a configuration file's JSON. Header fields bind directly through Json.NET attributes, and
 * any property without a matching member lands in an extension dictionary. After deserialization,
 * a callback takes the 'data' entry from that dictionary and fills the device, period, rule,
 * mobile operator, dialer and panel info members. Each is filled only when its section is
 * non-empty, so empty or absent sections keep the constructor's defaults. Devices are read with
 * type names honored, so every '$type' in them is first checked against an allowed set, and rules
 * are read as one of two concrete kinds chosen by the service package.
 */
using LORRITOR.Zeus.Core.Model.Enums;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Converters;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using WeR.Infrastructure.Enums;
using WeR.Infrastructure.Extenders;

namespace BL.Settings.Adl.ConfigFileGeneration
{
    internal class ConfigFileExternalFileJsonFileData
    {
        public ConfigFileExternalFileJsonFileData()
        {
            // Created up front so the lookup in OnDeserializedMethod has a dictionary to query
            // even when the JSON carried no unmatched properties.
            _additionalData = new Dictionary<string, JToken>();
            // DefaultValueHandling.Ignore omits only CLR defaults on write: a ConfigSet of 0 is
            // left out, while this eight-zero Account is not null and is written.
            Account = DefaultAccountNumber;
            ConfigSet = DefaultConfigSetId;
            Version = new Version(1, 0, 0, 0);
            // Body members start empty rather than null, and stay so whenever the matching section
            // of 'data' is absent or empty.
            Devices = new List<ConfigFileExternalFileJsonBodyDevice>();
            Periods = new List<ConfigFileExternalFileJsonBodyPeriod>();
            Rules = new List<ConfigFileExternalFileJsonBodyRule>();
            MobileOperators = new List<ConfigFileExternalFileJsonBodyMobileOperator>();
            DialingDestinations = new List<ConfigFileExternalFileJsonBodyDialerDestination>();
            DialingPlans = new ConfigFileExternalFileJsonBodyDialingPlan();
            PanelInfo = new ConfigFileExternalFileJsonBodyPanelInfo();
        }

        /// <summary>
        /// Collects every JSON property that has no mapped member, including 'data'. Because the
        /// body members are ignored, writing this object out emits the stored 'data' token rather
        /// than their current contents.
        /// </summary>
        [JsonExtensionData]
        private IDictionary<string, JToken> _additionalData;
        private static string DefaultAccountNumber = "00000000";
        private static int    DefaultConfigSetId = 0;

        [JsonProperty("account", DefaultValueHandling = DefaultValueHandling.Ignore, Required = Required.Default)]
        public string Account
        {
            get;
            set;
        }

        [JsonProperty("configSet", DefaultValueHandling = DefaultValueHandling.Ignore, Required = Required.Default)]
        public int ConfigSet
        {
            get;
            set;
        }

        /// <summary>
        /// Required.Always makes deserialization fail when this value, the service package or the
        /// version is missing or null.
        /// </summary>
        [JsonProperty("panelDeviceType", Required = Required.Always)]
        [JsonConverter(typeof(StringEnumConverter))]
        public PanelDeviceTypes PanelDeviceType
        {
            get;
            set;
        }

        [JsonProperty("panelServicePackage", Required = Required.Always)]
        [JsonConverter(typeof(StringEnumConverter))]
        public PanelServicePackages PanelServicePackages
        {
            get;
            set;
        }

        [JsonProperty("version", Required = Required.Always)]
        public Version Version
        {
            get;
            set;
        }

        [JsonIgnore]
        public List<ConfigFileExternalFileJsonBodyDevice> Devices
        {
            get;
            set;
        }

        [JsonIgnore]
        public List<ConfigFileExternalFileJsonBodyPeriod> Periods
        {
            get;
            set;
        }

        [JsonIgnore]
        public List<ConfigFileExternalFileJsonBodyRule> Rules
        {
            get;
            set;
        }

        [JsonIgnore]
        public List<ConfigFileExternalFileJsonBodyMobileOperator> MobileOperators
        {
            get;
            set;
        }

        [JsonIgnore]
        public List<ConfigFileExternalFileJsonBodyDialerDestination> DialingDestinations
        {
            get;
            set;
        }

        [JsonIgnore]
        public ConfigFileExternalFileJsonBodyDialingPlan DialingPlans
        {
            get;
            set;
        }

        [JsonIgnore]
        public ConfigFileExternalFileJsonBodyPanelInfo PanelInfo
        {
            get;
            set;
        }

        [JsonIgnore]
        public string RawData
        {
            get;
            set;
        }

        /// <summary>
        /// Runs after all mapped members are set, so PanelServicePackages has already been read
        /// when the rule type is chosen.
        /// </summary>
        [OnDeserialized]
        internal void OnDeserializedMethod(StreamingContext context)
        {
            // A missing 'data' entry, or a JSON null one, leaves every body member at its default.
            if (!_additionalData.TryGetValue("data", out var data) || data is null)
            {
                return;
            }

            // Define the settings to handle derived types
            var settings = new JsonSerializerSettings
            {
                TypeNameHandling = TypeNameHandling.All
            };

            var payload = JObject.Parse(data.ToString());
            // Deserialize
            var devices = payload.SafeReadChildTokenFromElement("devices");
            // The check comes before deserializing because TypeNameHandling.All lets '$type'
            // values pick the concrete classes that get created.
            if (!IsStringEmptyJson(devices))
            {
                EnsureKnownTypeNames(devices);
                Devices = JsonConvert.DeserializeObject<List<ConfigFileExternalFileJsonBodyDevice>>(devices, settings);
            }

            var periods = payload.SafeReadChildTokenFromElement("periods");
            if (!IsStringEmptyJson(periods))
            {
                Periods = JsonConvert.DeserializeObject<List<ConfigFileExternalFileJsonBodyPeriod>>(periods);
            }

            var rules = payload.SafeReadChildTokenFromElement("rules");
            if (!IsStringEmptyJson(rules))
            {
                // Pro selects the Pro rule class and any other package the Family one. OfType
                // upcasts to the shared base and drops null entries, so [{...}, null] yields one
                // rule.
                if (PanelServicePackages == PanelServicePackages.Pro)
                {
                    var objList = JsonConvert.DeserializeObject<List<ConfigFileExternalFileJsonBodyRulePro>>(rules);
                    Rules = objList.OfType<ConfigFileExternalFileJsonBodyRule>().ToList();
                }
                else
                {
                    var objList = JsonConvert.DeserializeObject<List<ConfigFileExternalFileJsonBodyRuleFamily>>(rules);
                    Rules = objList.OfType<ConfigFileExternalFileJsonBodyRule>().ToList();
                }
            }

            var mobileOperators = payload.SafeReadChildTokenFromElement("mobileOperators");
            if (!IsStringEmptyJson(mobileOperators))
            {
                MobileOperators = JsonConvert.DeserializeObject<List<ConfigFileExternalFileJsonBodyMobileOperator>>(mobileOperators);
            }

            var dialerDestinations = payload.SafeReadChildTokenFromElement("dialer.destinations");
            if (!IsStringEmptyJson(dialerDestinations))
            {
                DialingDestinations = JsonConvert.DeserializeObject<List<ConfigFileExternalFileJsonBodyDialerDestination>>(dialerDestinations);
            }

            var dialingPlans = payload.SafeReadChildTokenFromElement("dialer.dialingPlan");
            if (!IsStringEmptyJson(dialingPlans))
            {
                DialingPlans = JsonConvert.DeserializeObject<ConfigFileExternalFileJsonBodyDialingPlan>(dialingPlans);
            }

            var panelInfo = payload.SafeReadChildTokenFromElement("panelInfo");
            if (!IsStringEmptyJson(panelInfo))
            {
                PanelInfo = JsonConvert.DeserializeObject<ConfigFileExternalFileJsonBodyPanelInfo>(panelInfo);
            }
        }

        /// <summary>
        /// Throws on the first '$type' whose value is not a string, does not resolve through
        /// Type.GetType, or resolves to a type IsKnownDataType rejects. Returns quietly when there
        /// is no '$type'.
        /// </summary>
        private static void EnsureKnownTypeNames(string json)
        {
            // A scalar such as a bare string cannot hold '$type' properties, so there is nothing
            // to check.
            if (!(JToken.Parse(json) is JContainer container))
            {
                return;
            }

            // Descendants walks every nesting level, so type names inside nested objects and
            // arrays are checked too.
            foreach (var property in container.Descendants().OfType<JProperty>().Where(p => p.Name == "$type"))
            {
                var typeName = property.Value.Type == JTokenType.String ? (string)property.Value : null;
                var type = typeName is null ? null : Type.GetType(typeName, false);
                if (type is null || !IsKnownDataType(type))
                {
                    throw new JsonSerializationException($"Type '{typeName}' is not allowed in device data.");
                }
            }
        }

        /// <summary>
        /// Accepts primitives, enums, string, types from the device class's assembly, arrays of
        /// accepted elements, and System.Collections.Generic types whose arguments are all
        /// accepted. For example, List&lt;int&gt; passes the generic branch with int primitive,
        /// while Dictionary&lt;string, Uri&gt; fails because Uri matches no rule.
        /// </summary>
        private static bool IsKnownDataType(Type type)
        {
            // An int[][] recurses twice down to int.
            if (type.IsArray)
            {
                return IsKnownDataType(type.GetElementType());
            }

            if (type.IsPrimitive || type.IsEnum || type == typeof(string) ||
                type.Assembly == typeof(ConfigFileExternalFileJsonBodyDevice).Assembly)
            {
                return true;
            }

            return type.IsGenericType &&
                   type.Namespace == "System.Collections.Generic" &&
                   type.GetGenericArguments().All(IsKnownDataType);
        }

        /// <summary>
        /// Treats null, whitespace, {}, [], an empty string literal and JSON null as empty.
        /// </summary>
        private static bool IsStringEmptyJson(string jsonString)
        {
            if (string.IsNullOrWhiteSpace(jsonString))
            {
                return true;
            }

            // Text that fails to parse counts as not empty, so the caller goes on and its
            // DeserializeObject call surfaces the parse error.
            try
            {
                var token = JToken.Parse(jsonString);
                return token is null || 
                    (token.Type == JTokenType.Object && !token.HasValues) ||   // {}
                    (token.Type == JTokenType.Array  && !token.HasValues) ||   // []
                    (token.Type == JTokenType.String && token.ToString() == string.Empty) || // "" 
                    (token.Type == JTokenType.Null); // null
            }
            catch (Exception)
            {
                // Not valid json 
                return false;
            }
        }
    }
}
