using WeR.Infrastructure.Interfaces.Policies.Adl.Rules;

namespace WeR.Infrastructure.Entites.ConfigFileGeneration
{
    /// <summary>
    /// The header of a Pro (analytics) panel's file (file kind 2).
    /// </summary>
    public class AdlProConfigFileHeader : AdlConfigFileHeaderBase
    {
        public AdlProConfigFileHeader(IAdlAccountRulesPanelInfo panelInfo, byte[] bodyLength, byte[] configurationSetId, byte[] crc)
            : base(panelInfo, bodyLength, configurationSetId, crc)
        {
        }

        protected override byte FileKind => 2;
    }
}
