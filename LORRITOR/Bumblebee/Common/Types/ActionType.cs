/*
 * Enum of four actions, numbered from 0 (Consult) to 3 (Delete).
 */
namespace LORRITOR.Bumblebee.Common.Types
{
    public enum ActionType
    {
        Consult = 0,
        Add = 1,
        Modified = 2,
        Delete = 3
    }

}
