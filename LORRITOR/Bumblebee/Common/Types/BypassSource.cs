/*
 * Enum of bypass sources, numbered 1 to 3 like BypassProcedureType.
 */
namespace LORRITOR.Bumblebee.Common.Types
{
    public enum BypassSource
    {
        Local = 1,
        Order = 2,
        Cms = 3
    }
}
