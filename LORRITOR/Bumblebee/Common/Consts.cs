/*
 * Holds one shared integer constant, CRC_SIZE, whose value is five.
 */
namespace LORRITOR.Bumblebee.Common
{
    public static class Consts
    {
        public const int CRC_SIZE = 5;
    }
}
