namespace WeR.Infrastructure.Enums.Adl
{
    /// <summary>
    /// How a device is associated with another.
    /// </summary>
    public enum DeviceAssociationTypes
    {
        WALK_OPTION = 1
    }
}
