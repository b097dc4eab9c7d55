/*
 * Enum of processor kinds numbered 0 to 9, with a second set at 5 to 9, plus Current at 15.
 */
namespace LORRITOR.Bumblebee.Common.Types
{
    public enum DeviceTypeProcessor
    {
        MainCPU = 0,

        RFCPU = 1,

        IVD = 2,

        CPLD = 3,

        IPD = 4,

        MainCPU2 = 5,

        RFCPU2 = 6,

        CPLD2 = 7,

        IVD2 = 8,

        IPD2 = 9,

        Current = 15 
    }

}
