namespace WeR.Infrastructure.Entites.ADL
{
    /// <summary>
    /// A device enrolled on a panel.
    /// </summary>
    public class AdlDevice
    {
        public int DeviceId { get; set; }
    }
}
