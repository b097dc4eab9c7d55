/*
 * Out-of-home status codes from 1; Open and Closed are aliases sharing the Created and Complete
 * values.
 */
namespace LORRITOR.Zeus.Core.Model.Enums
{
    public enum OutOfHomeStatusTypes
    {
        OutOfHomeCreated = 1,

        OutOfHomeComplete = 2,

        OutOfHomeCompleteStartRestored = 3,

        OutOfHomeCompleteEndRestored = 4,

        Open = OutOfHomeCreated,

        Closed = OutOfHomeComplete
    }


}
