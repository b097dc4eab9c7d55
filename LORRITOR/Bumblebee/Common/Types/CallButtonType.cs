/*
 * Enum of the four call button kinds, numbered 1 to 4.
 */
namespace LORRITOR.Bumblebee.Common.Types
{
    public enum CallButtonType
    {
        CallMeButton = 1,
        CallCMSButton = 2,
        CallUpgradeServiceButton = 3,
        MuteRingButton = 4
    }
}
