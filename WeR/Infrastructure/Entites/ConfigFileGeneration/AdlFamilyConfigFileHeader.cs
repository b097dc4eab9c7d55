using WeR.Infrastructure.Interfaces.Policies.Adl.Rules;

namespace WeR.Infrastructure.Entites.ConfigFileGeneration
{
    /// <summary>
    /// The header of a Family panel's file (file kind 1).
    /// </summary>
    public class AdlFamilyConfigFileHeader : AdlConfigFileHeaderBase
    {
        public AdlFamilyConfigFileHeader(IAdlAccountRulesPanelInfo panelInfo, byte[] bodyLength, byte[] configurationSetId, byte[] crc)
            : base(panelInfo, bodyLength, configurationSetId, crc)
        {
        }

        protected override byte FileKind => 1;
    }
}
