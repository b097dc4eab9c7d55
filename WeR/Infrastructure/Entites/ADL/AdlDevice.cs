using WeR.Infrastructure.Enums;
using WeR.Infrastructure.Enums.AdlEventModel;

namespace WeR.Infrastructure.Entites.ADL
{
    /// <summary>
    /// A device enrolled on a panel: its number on the panel (DeviceId) and its row (Id).
    /// </summary>
    public class AdlDevice
    {
        public int Id { get; set; }

        public int DeviceId { get; set; }

        public string DeviceIdentifier { get; set; }

        public string Label { get; set; }

        public ActvtTypes? ActivityType { get; set; }

        public DEVICE_TYPE? BaseDeviceType { get; set; }
    }
}
