/*
 * SmartPlug at 130 matches PanelDeviceType.SmartPlug; SmartSwitch at 146 has no counterpart there.
 */
namespace LORRITOR.Bumblebee.Common.Types
{
    public enum RfOutputDeviceType
    {
        SmartPlug = 130,
        SmartSwitch = 146
    }
}
