/*
 * Arm kinds numbered 1 to 4; 0 has no member.
 */
namespace LORRITOR.Bumblebee.Common.Types
{
    public enum SystemArmType
    {
        Total = 1,
        Partial = 2,
        Perimetral = 3,
        Annex = 4
    }
}
