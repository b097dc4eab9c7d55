/*
 * Smart plug status items numbered 1 to 3; 0 has no member.
 */
namespace LORRITOR.Bumblebee.Common.Types
{
    public enum SmartPlugStatusType
    {
        Relay = 0x01,
        ApplianceConnected = 0x02,
        ApplianceStatus = 0x03
    }
}
