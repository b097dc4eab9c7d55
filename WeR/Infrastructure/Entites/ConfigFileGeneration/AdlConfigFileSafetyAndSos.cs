namespace WeR.Infrastructure.Entites.ConfigFileGeneration
{
    /// <summary>
    /// A safety and SOS device's settings (line "S{device id}:").
    /// </summary>
    public class AdlConfigFileSafetyAndSos : AdlConfigFileEntityBase
    {
        public AdlConfigFileSafetyAndSos(int deviceId) : base("S", deviceId)
        {
        }
    }
}
