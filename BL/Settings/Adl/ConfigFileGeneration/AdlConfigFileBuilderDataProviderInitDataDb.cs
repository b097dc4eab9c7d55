/*
 * Declares an empty class that implements IAdlConfigFileBuilderDataProviderInitDataDb and adds no
 * members of its own.
 */
using WeR.Infrastructure.Interfaces.ConfigurationFileCreation;

namespace BL.Settings.Adl.ConfigFileGeneration
{
    public class AdlConfigFileBuilderDataProviderInitDataDb : IAdlConfigFileBuilderDataProviderInitDataDb
    {
    }
}
