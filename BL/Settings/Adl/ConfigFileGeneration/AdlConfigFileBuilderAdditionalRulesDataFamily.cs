/*
 * Concrete subclass that adds no members and only inherits the settable panel data property.
 */
namespace BL.Settings.Adl.ConfigFileGeneration;

public class AdlConfigFileBuilderAdditionalRulesDataFamily : AdlConfigFileBuilderAdditionalRulesDataBase
{
}
