namespace WeR.Infrastructure.Entites.ConfigFileGeneration
{
    /// <summary>
    /// A rule slot (line "R{slot}:"), numbered from 1.
    /// </summary>
    public class AdlFamilyConfigFileRule : AdlConfigFileEntityBase
    {
        public AdlFamilyConfigFileRule(int ruleIndex) : base("R", ruleIndex)
        {
        }
    }
}
