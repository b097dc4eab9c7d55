/*
 * Programming channels 1 to 3, using the same numbers as ProgrammingChannelType.
 */
namespace LORRITOR.Bumblebee.Common.Types
{
    public enum ProgramMode
    {
        Local = 0x01,
        PSTN = 0x02,
        GSMData = 0x03
    }
}
