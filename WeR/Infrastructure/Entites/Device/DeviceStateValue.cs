namespace WeR.Infrastructure.Entites.Device
{
    /// <summary>
    /// One value of a device's state; null until it is set.
    /// </summary>
    public class DeviceStateValue<T> where T : struct
    {
        public T? Value { get; set; }
    }
}
