using System.IO.Hashing;

namespace WeR.Infrastructure.Entites.ConfigFileGeneration
{
    public static class AdlConfigFileCrc32
    {
        /// <returns>the CRC-32 of the bytes, 4 bytes, lowest byte first</returns>
        public static byte[] CountCrc(byte[] data)
        {
            return Crc32.Hash(data);
        }
    }
}
