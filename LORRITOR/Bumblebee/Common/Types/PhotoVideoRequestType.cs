/*
 * Request kinds 0 to 3, using the same numbers as MediaType.
 */
namespace LORRITOR.Bumblebee.Common.Types
{
    public enum PhotoVideoRequestType
    {
        NA = 0x00,
        Photo = 0x01,
        Video = 0x02,
        Perimeter = 0x03
    }
}
