using System.Linq;

namespace WeR.Infrastructure.Entites.ConfigFileGeneration
{
    /// <summary>
    /// The fields of a configuration file entity.
    /// </summary>
    public class AdlFamilyConfigFileCollectionDynamicParts : AdlConfigFileCollection<AdlFamilyConfigFileRulePartField>
    {
        public string Serialize()
        {
            return string.Concat(this.OrderBy(o => o.Order).Select(o => o.Serialize()));
        }
    }
}
