/*
 * Models one single-dial entry of a dialing plan read from JSON. Only destination is bound from
 * the JSON. Id and SequenceType are filled in afterwards through SetAdditionalProps and copied,
 * together with Operation, into an AdlConfigFileDataDialingPlanSingleDial.
 */
namespace BL.Settings.Adl.ConfigFileGeneration;

using System.Runtime.Serialization;
using Newtonsoft.Json;
using PostSharp.Patterns.Diagnostics;
using WeR.Infrastructure.Interfaces.ConfigurationFileCreation;

internal class ConfigFileExternalFileJsonBodyDialingSingleDial : ConfigFileExternalFileJsonBodyItemBase
{
  public ConfigFileExternalFileJsonBodyDialingSingleDial()
  {
    Destination = null;
  }

  /// <summary>
  /// Call this before ToAdlConfigFileDataDialingSingleDial. Otherwise Id stays 0 and SequenceType
  /// keeps the enum's zero value.
  /// </summary>
  internal void SetAdditionalProps(int id, AdlConfigFileDialerPlanSequenceTypeEnum sequenceType)
  {
    Id = id;
    SequenceType = sequenceType;
  }

  [JsonIgnore]
  public int Id
  {
    get;
    private set;
  }

  [JsonIgnore]
  public AdlConfigFileDialerPlanSequenceTypeEnum SequenceType
  {
    get;
    private set;
  }

  /// <summary>
  /// With Required.Default, the key may be absent or null, and Destination then stays null.
  /// </summary>
  [JsonProperty("destination", Required = Required.Default)]
  public int? Destination
  {
    get;
    set;
  }

  [OnDeserialized]
  internal void OnDeserializedMethod(StreamingContext context)
  {
    OnDeserialized();
  }

  public AdlConfigFileDataDialingPlanSingleDial ToAdlConfigFileDataDialingSingleDial()
  {
    return new AdlConfigFileDataDialingPlanSingleDial
    {
      Operation = Operation,
      Id = Id,
      SequenceType = SequenceType,
      Destination = Destination
    };
  }
}
