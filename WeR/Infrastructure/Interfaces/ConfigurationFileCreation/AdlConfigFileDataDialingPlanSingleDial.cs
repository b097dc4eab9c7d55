namespace WeR.Infrastructure.Interfaces.ConfigurationFileCreation
{
    /// <summary>
    /// A dialing plan entry with a single destination.
    /// </summary>
    public class AdlConfigFileDataDialingPlanSingleDial : AdlConfigFileDataDialingPlanItemBase
    {
        public int? Destination { get; set; }
    }
}
