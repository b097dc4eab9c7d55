/*
 * Enum of the configuration areas a change can touch, numbered 1 to 5.
 */
namespace LORRITOR.Bumblebee.Common.Types
{
    public enum ConfigurationChangeArgument
    {
        Users = 1,
        Device = 2,
        General = 3,
        MicroA = 4,
        MicroC =5
    }
}
