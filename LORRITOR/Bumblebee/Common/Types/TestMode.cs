/*
 * Automatic is 1 and Manual is 2; 0 has no member.
 */
namespace LORRITOR.Bumblebee.Common.Types
{
    public enum TestMode
    {
        Automatic = 0x01,
        Manual = 0x02
    }
}
