/*
 * Perimeter-arm setting: 0 means no change, 1 no perimeter and 2 perimeter.
 */
namespace LORRITOR.Bumblebee.Common.Types
{
    public enum ProgramPerimeterArmType
    {
        NoChange = 0x0,
        NoPerimeter = 0x1,
        Perimeter = 0x2
    }
}
