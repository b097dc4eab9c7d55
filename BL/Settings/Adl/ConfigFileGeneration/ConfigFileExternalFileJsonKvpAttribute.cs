namespace BL.Settings.Adl.ConfigFileGeneration;

using Newtonsoft.Json;

/// <summary>
///  Native common object for config file import.
///  
///  Excel __ExternalFile sections compute to this object.
///  Json serialized to this object
/// </summary>
internal class ConfigFileExternalFileJsonKvpAttribute
{
    private string name;
    private string value;

    /// <summary>
    /// Serialized as "name" and "value" in lowercase, so the JSON keys don't follow the C# property
    /// casing.
    /// </summary>
    [JsonProperty(PropertyName = "name")]
    public string Name
    {
        get => name;
        set => name = value;
    }

    [JsonProperty(PropertyName = "value")]
    public string Value
    {
        get => value;
        set => this.value = value;
    }
}
