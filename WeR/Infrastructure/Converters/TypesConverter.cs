using System.Text;

namespace WeR.Infrastructure.Converters
{
    public static class TypesConverter
    {
        /// <returns>one byte per character of the text, so that a file kept as text comes back byte for byte</returns>
        public static byte[] ConvertFromStringToByteArray(string text)
        {
            return Encoding.Latin1.GetBytes(text ?? string.Empty);
        }
    }
}
