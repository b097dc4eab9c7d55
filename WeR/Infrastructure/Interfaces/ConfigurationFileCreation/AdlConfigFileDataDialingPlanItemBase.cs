using WeR.Infrastructure.Entites.ConfigFileGeneration;

namespace WeR.Infrastructure.Interfaces.ConfigurationFileCreation
{
    /// <summary>
    /// One entry of the panel's dialing plan.
    /// </summary>
    public abstract class AdlConfigFileDataDialingPlanItemBase
    {
        public AdlConfigFileEntityOperationsEnum Operation { get; set; }

        public int Id { get; set; }

        public AdlConfigFileDialerPlanSequenceTypeEnum SequenceType { get; set; }
    }
}
