namespace WeR.Infrastructure.Entites.ConfigFileGeneration
{
    /// <summary>
    /// A dialer destination (line "D{id}:").
    /// </summary>
    public class AdlConfigFileDialingDestination : AdlConfigFileEntityBase
    {
        public AdlConfigFileDialingDestination(int id) : base("D", id)
        {
        }
    }
}
