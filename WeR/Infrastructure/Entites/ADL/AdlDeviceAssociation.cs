using WeR.Infrastructure.Enums.Adl;

namespace WeR.Infrastructure.Entites.ADL
{
    /// <summary>
    /// A device that a panel's device is associated with.
    /// </summary>
    public class AdlDeviceAssociation
    {
        public DeviceAssociationTypes AssociationType { get; set; }

        public AdlDevice RelatedDevice { get; set; }
    }
}
