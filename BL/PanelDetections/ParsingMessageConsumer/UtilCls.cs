/*
 * Provides byte and string helpers for message parsing: growing or shrinking arrays, checking a
 * string's bytes against ASCII letter and digit ranges, comparing a byte window, splitting a raw
 * buffer into delimiter pieces, and binary-serializing objects. SplitByteArray walks the decoded
 * string and the raw bytes in step, so character counts must equal byte offsets under
 * Encoding.Default, and it grows its output through ResizeArray. Failures are logged through the
 * shared logger or turned into a null result rather than thrown.
 */
using System;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;
using System.Timers;
using WeR.Infrastructure.Logging;
using WeR.Infrastructure.Logging.Entites;
namespace BL.PanelDetections.ParsingMessageConsumer
{
    public class UtilCls
    {
        private static readonly Logger logger = new Logger(typeof(UtilCls), WeRLogicalUnit.SID);

        /// <summary>
        /// Creates an array of the same element type and copies min(old, new) elements; resizing a
        /// length-3 array to 5 keeps 3 and leaves two default (null for byte[][]) slots, while
        /// resizing to 2 drops the last.
        /// </summary>
        public Array ResizeArray(Array oldArray, int newSize)
        {
            int oldSize = oldArray.Length;

            Array newArray =
                Array.CreateInstance(
                oldArray.GetType().GetElementType(), newSize);
            int preserveLength = Math.Min(oldSize, newSize);
            if (preserveLength > 0)
                Array.Copy(oldArray, newArray, preserveLength);
            return newArray;
        }
        public bool IsValidStr(string sStr)
        {

            // True only if every Encoding.Default byte is 0-9, a-z or A-Z; an empty string returns
            // true, and characters outside ASCII give bytes outside these ranges and fail.
            var by = Encoding.Default.GetBytes(sStr);
            for (int i = 0; i < by.Length; i++)
            {
                if (by[i] >= 48 && by[i] <= 57)
                {
                    continue;
                }
                else if (by[i] >= 97 && by[i] <= 122)
                {
                    continue;
                }
                else if (by[i] >= 65 && by[i] <= 90)
                {
                    continue;
                }
                else
                {
                    return false;
                }
            }
            return true;
        }

        public bool IsDecStr(string sStr)
        {
            // Same byte test restricted to ASCII digits; an empty string returns true.
            var by = Encoding.Default.GetBytes(sStr);
            for (int i = 0; i < by.Length; i++)
            {
                if (by[i] >= 48 && by[i] <= 57)
                {
                }
                else
                {
                    return false;
                }
            }
            return true;
        }



        /// <summary>
        /// Compares bytes1[offset..offset+range) with bytes2[0..range); range 0 returns true, and
        /// indexes past either array throw IndexOutOfRangeException.
        /// </summary>
        public bool CompareBytes(Byte[] bytes1,int offset ,Byte[] bytes2,int range)
        {
            for (int i = 0; i < range; i++)
            {
                if (bytes1[offset+i] != bytes2[i])
                    return false;
            }
            return true;

        }

        /// <summary>
        /// arrays must hold at least one slot: each piece fills the last slot and then the array
        /// grows by one, so a successful run leaves a trailing null slot.
        /// </summary>
        public void SplitByteArray(ref byte[][] arrays, String sData, String sDelimiter, byte[] bytes)
        {
            int currentIndex = 0;

            string[] strs;
            try{
                if (sData.Contains(sDelimiter) == false)
                {
                    logger.Info("Pattern " + sDelimiter + " not found");
                    return;
                }

                strs = Regex.Split(sData,sDelimiter);
            }
            catch (Exception ex)
            {
                logger.Error(ex, nameof(SplitByteArray), "Exception splitting data");
                return;
            }
            bool firstPiece = true;
            foreach (var str in strs )
            {
                try{
                    // Empty pieces get no slot; an empty first piece, such as the one before a
                    // leading delimiter, does not move currentIndex, later ones skip their delimiter.
                    if(str != "")
                    {
                            // For "AB##CD" and delimiter "##": "AB" copies 4 bytes from 0 ("AB##")
                            // and, since no delimiter starts there, moves currentIndex to 2; "CD"
                            // copies "##CD" from 2, skips the delimiter, and ends at 6.
                            arrays[arrays.Count()-1]=new Byte[(str.Length+sDelimiter.Length)];
                        Buffer.BlockCopy(bytes, currentIndex, arrays[arrays.Count()-1] , 0, str.Length+sDelimiter.Length);
                        arrays = (Byte[][])this.ResizeArray(arrays, arrays.Count() + 1);
                        // The delimiter is skipped only when the raw bytes at currentIndex
                        // actually match it.
                        if (System.Text.Encoding.Default.GetString(bytes, currentIndex, sDelimiter.Length) == sDelimiter)
                            {
                                currentIndex = currentIndex + sDelimiter.Length;
                            }
                        currentIndex += str.Length;
                    }
                    else if (!firstPiece && System.Text.Encoding.Default.GetString(bytes, currentIndex, sDelimiter.Length) == sDelimiter)
                    {
                        currentIndex = currentIndex + sDelimiter.Length;
                    }
                    firstPiece = false;
                }
                catch (Exception ex)
                {
                    logger.Error(ex, nameof(SplitByteArray), "Exception copy data");
                    // Stops at the first failing piece, such as a copy running past the end of
                    // bytes; pieces already stored are kept.
                    break;
                }
            }
        }

        /// <summary>
        /// Returns null both for null input and for any serialization failure, so callers cannot
        /// tell these apart.
        /// </summary>
        public byte[] ObjectToByteArray(object obj)
        {
            try
            {
                if (obj == null)
                    return null;
                BinaryFormatter bf = new BinaryFormatter();
                using (var ms = new MemoryStream())
                {
                    bf.Serialize(ms, obj);
                    return ms.ToArray();
                }
            }
            catch (Exception)
            {

            }
            return null;
        }


    }

}
