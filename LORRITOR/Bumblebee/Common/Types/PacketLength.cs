/*
 * Each value equals its size, so (int)PacketLength.L256 is 256.
 */
namespace LORRITOR.Bumblebee.Common.Types
{
    public enum PacketLength
    {
        L64 = 64,
        L128 = 128,
        L256 = 256,
        L512 = 512
    }
}
