/*
 * Consult is 0, followed by add, modify and delete at 1 to 3.
 */
namespace LORRITOR.Bumblebee.Common.Types
{
    public enum ProgramActionType
    {
        Consult = 0x00,
        Add = 0x01,
        Modified = 0x02,
        Delete = 0x03
    }
}
