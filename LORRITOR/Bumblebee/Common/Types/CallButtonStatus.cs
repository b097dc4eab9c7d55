/*
 * Call button states 0 to 2; unlike CallButtonLEDStatus, Off is zero here.
 */
namespace LORRITOR.Bumblebee.Common.Types
{
    public enum CallButtonStatus
    {
        Off = 0,
        On = 1,
        Blnk = 2
    }
}
