/*
 * Pairs a device with an integer serialized id; both are set only in the constructor and are
 * read-only from outside the class.
 */
using WeR.Infrastructure.Interfaces.ConfigurationFileCreation;

namespace BL.Settings.Adl.ConfigFileGeneration;

public class DeviceMappingId
{
    public DeviceMappingId(AdlConfigFileDataDevice device, int serializedId)
    {
        Device = device;
        SerializedId = serializedId;
    }

    public AdlConfigFileDataDevice Device { get; private set; }

    public int SerializedId { get; private set; }
}
