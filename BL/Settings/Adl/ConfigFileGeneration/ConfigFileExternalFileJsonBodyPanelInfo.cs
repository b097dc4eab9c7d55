/*
 * A plain list of ConfigFileExternalFileJsonKvpAttribute items that adds only a parameterless
 * constructor.
 */
namespace BL.Settings.Adl.ConfigFileGeneration;

using System.Collections.Generic;

internal class ConfigFileExternalFileJsonBodyPanelInfo : List<ConfigFileExternalFileJsonKvpAttribute>
{
  public ConfigFileExternalFileJsonBodyPanelInfo()
  {
  }
}
