/*
 * GPRS or IP listeners for command or maintenance, with implicit values 0 to 3.
 */
namespace LORRITOR.Bumblebee.Common.Types
{
    public enum ListenerType
    {
        GprsCommand,
        IpCommand,
        GprsMaintenance,
        IpMaintenance
    }
}
