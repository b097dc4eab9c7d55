/*
 * Enum of call station LED states: on 0, off 1, status information 2.
 */
namespace LORRITOR.Bumblebee.Common.Types
{
    public enum CallStationLEDStatus
    {
        On = 0,
        Off = 1,
        StatusInformation = 2
    }
}
