namespace WeR.Infrastructure.Enums
{
    /// <summary>
    /// The activity that a device's detections stand for, as the device tables hold it.
    /// </summary>
    public enum ActvtTypes
    {
    }
}
