/*
 * Enum of bypass states: not bypassed, temporary or bypassed, numbered 0 to 2.
 */
namespace LORRITOR.Bumblebee.Common.Types
{
    public enum BypassState
    {
        NotBypassed = 0,
        BypassTemporary = 1,
        Bypassed = 2
    }
}
