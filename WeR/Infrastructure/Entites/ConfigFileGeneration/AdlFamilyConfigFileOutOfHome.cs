namespace WeR.Infrastructure.Entites.ConfigFileGeneration
{
    /// <summary>
    /// The out-of-home feature (line "O1:").
    /// </summary>
    public class AdlFamilyConfigFileOutOfHome : AdlConfigFileEntityBase
    {
        public AdlFamilyConfigFileOutOfHome() : base("O", 1)
        {
        }
    }
}
