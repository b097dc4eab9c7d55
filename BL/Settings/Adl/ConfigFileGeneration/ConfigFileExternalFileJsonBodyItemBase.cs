/*
 * Models one JSON body item of a generated config file: an optional operation plus every unmapped
 * JSON property, kept in the extension dictionary. OnDeserialized reads that dictionary's
 * "operation" entry and parses it into Operation.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using WeR.Infrastructure.Entites.ConfigFileGeneration;
using WeR.Infrastructure.Extenders;

namespace BL.Settings.Adl.ConfigFileGeneration;

internal abstract class ConfigFileExternalFileJsonBodyItemBase {

    /// <summary>
    /// Newtonsoft puts unmatched JSON properties here and writes them back out when serializing.
    /// </summary>
    [JsonExtensionData]
    protected IDictionary<string, JToken> _additionalData;

    protected ConfigFileExternalFileJsonBodyItemBase() {
        _additionalData = new ConcurrentDictionary<string, JToken>();
        Operation = AdlConfigFileEntityOperationsEnum.None;
    }

    [JsonConverter(typeof(StringEnumConverter))]
    [JsonProperty(PropertyName = "operation", DefaultValueHandling = DefaultValueHandling.Ignore, Required = Required.Default)]
    public AdlConfigFileEntityOperationsEnum Operation { get => _Operation; set => _Operation = value; }
    private AdlConfigFileEntityOperationsEnum _Operation;

    // Helper methods for editing json body adl object
    protected void SetOperationValue(string value) {
        if (string.IsNullOrWhiteSpace(value)) return;

        // Case is ignored, and unparsable text leaves Operation unchanged, yet a numeric string
        // like "7" parses even without a matching member.
        if (Enum.TryParse<AdlConfigFileEntityOperationsEnum>(value, true, out var adlConfigFileEntityOperation)) {
            this.Operation = adlConfigFileEntityOperation;
        }
    }

    #region Implementation of Deserialized
    /// <summary>
    /// Has no callback attribute, so it runs only when called, after deserialization fills the
    /// dictionary.
    /// </summary>
    protected void OnDeserialized() {
        var value = _additionalData.ContainsKey("operation") ? _additionalData["operation"].SafeReadValueFromElement() : string.Empty;
        SetOperationValue(value);
    }
    #endregion 
}
