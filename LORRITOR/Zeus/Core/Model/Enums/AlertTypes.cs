/*
 * Alert categories with explicit values 0 through 13, so stored or transmitted numbers stay fixed
 * if members are reordered.
 */
namespace LORRITOR.Zeus.Core.Model.Enums
{
    public enum AlertTypes
    {
        SmokeAlarm = 0,

        Panic = 1,

        PossibleFall = 2,

        AbnormalActivity = 3,

        WaterLeakageAlarm = 4,

        DoorOpen = 5,

        NotAtHome = 6,

        Technical = 7,

        UnexpectedEntryExit = 8,

        ExtremeTemperature = 9,

        Presence = 10,

        ExcessiveActivity = 11,

        LowActivity = 12,

        GasAlarm = 13
    }
}
