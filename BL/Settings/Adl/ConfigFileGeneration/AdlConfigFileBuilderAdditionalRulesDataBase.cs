/*
 * Abstract base exposing a settable panel data object to derived classes.
 */
using WeR.Infrastructure.Interfaces.Panel;

namespace BL.Settings.Adl.ConfigFileGeneration;

public abstract class AdlConfigFileBuilderAdditionalRulesDataBase
{
    public IPanelData PanelData { get; set; }
}
