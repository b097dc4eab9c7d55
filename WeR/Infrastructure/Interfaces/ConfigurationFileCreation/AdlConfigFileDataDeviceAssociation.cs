using WeR.Infrastructure.Enums.Adl;

namespace WeR.Infrastructure.Interfaces.ConfigurationFileCreation
{
    /// <summary>
    /// A device that a configuration file device is associated with.
    /// </summary>
    public class AdlConfigFileDataDeviceAssociation
    {
        public DeviceAssociationTypes AssociationType { get; set; }

        public int RelatedDeviceId { get; set; }
    }
}
