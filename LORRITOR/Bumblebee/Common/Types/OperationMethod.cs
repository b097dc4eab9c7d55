/*
 * Command is 1 and Maintenance is 2; no member has the value 0.
 */
namespace LORRITOR.Bumblebee.Common.Types
{
    public enum OperationMethod
    {
        Command = 0x01,
        Maintenance = 0x02
    }
}
