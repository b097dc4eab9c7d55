namespace WeR.Infrastructure.Interfaces.AdlEventModel
{
    /// <summary>
    /// The EHCP_DEVICE_DETECTION_TEST_RESULT panel event.
    /// </summary>
    public interface IEHCP_DEVICE_DETECTION_TEST_RESULT : IEHCP_EVENT_MESSAGE
    {
        IDeviceTestStatusLog DeviceStatus { get; set; }
    }
}
