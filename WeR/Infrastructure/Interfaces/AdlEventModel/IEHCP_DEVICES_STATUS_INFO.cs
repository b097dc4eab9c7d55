namespace WeR.Infrastructure.Interfaces.AdlEventModel
{
    /// <summary>
    /// The EHCP_DEVICES_STATUS_INFO panel event.
    /// </summary>
    public interface IEHCP_DEVICES_STATUS_INFO : IEHCP_EVENT_MESSAGE
    {
        IDeviceStatusList DeviceStatusList { get; set; }
    }
}
