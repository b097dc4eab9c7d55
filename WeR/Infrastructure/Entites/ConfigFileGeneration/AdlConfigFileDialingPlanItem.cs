namespace WeR.Infrastructure.Entites.ConfigFileGeneration
{
    /// <summary>
    /// A dialing plan entry (line "L{sequence type}:").
    /// </summary>
    public class AdlConfigFileDialingPlanItem : AdlConfigFileEntityBase
    {
        public AdlConfigFileDialingPlanItem(int id) : base("L", id)
        {
        }
    }
}
