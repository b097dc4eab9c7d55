using System.Collections.Generic;
using WeR.Infrastructure.Enums;
using WeR.Infrastructure.Enums.AdlEventModel;

namespace WeR.Infrastructure.Entites.ADL
{
    /// <summary>
    /// A device enrolled on a panel.
    /// </summary>
    public class AdlDevice
    {
        public AdlDevice()
        {
            DeviceAssociations = new List<AdlDeviceAssociation>();
        }

        /// <summary> The device's row in the database. </summary>
        public int Id { get; set; }

        public int DeviceId { get; set; }

        public string DeviceIdentifier { get; set; }

        /// <summary> The device's own type, where its events name a generic one; null when unknown. </summary>
        public DEVICE_TYPE? BaseDeviceType { get; set; }

        public ActvtTypes ActivityType { get; set; }

        public int DeviceFamily { get; set; }

        public List<AdlDeviceAssociation> DeviceAssociations { get; set; }
    }
}
