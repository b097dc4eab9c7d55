namespace WeR.Infrastructure.Entites.ConfigFileGeneration
{
    /// <summary>
    /// A mobile operator (line "M{id}:").
    /// </summary>
    public class AdlConfigFileMobileOperator : AdlConfigFileEntityBase
    {
        public AdlConfigFileMobileOperator(int id) : base("M", id)
        {
        }
    }
}
