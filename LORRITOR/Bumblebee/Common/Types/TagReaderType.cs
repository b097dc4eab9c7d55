/*
 * Consult is 0, followed by tag reader placements 1 to 3.
 */
namespace LORRITOR.Bumblebee.Common.Types
{
    public enum TagReaderType
    {
        Consult = 0x00,
        Indoor = 0x01,
        Outdoor = 0x02,
        Undefined = 0x03
    }
}
