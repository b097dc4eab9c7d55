namespace WeR.Infrastructure.Interfaces.AdlEventModel
{
    /// <summary>
    /// The EHCP_DEVICES_STATUS_INFO_IT3 panel event.
    /// </summary>
    public interface IEHCP_DEVICES_STATUS_INFO_IT3 : IEHCP_EVENT_MESSAGE
    {
        IDevicesStatusInformation DeviceStatusList { get; set; }
    }
}
