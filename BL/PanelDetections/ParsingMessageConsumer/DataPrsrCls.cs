/*
 * Turns panel event data into CpDataCls records collected in cCpData, reading either raw bytes
 * split on HDR_DELIMITER or text split on EVNT_HDR_DELIMITER. Both ParseCpData overloads check an
 * 8-character account and a 12-digit time field, rebuild the time as "20yy/mm/dd hh:mm:ss", write
 * the record into the array's last slot and then resize the array to one element longer. The
 * constructors pick the route: a file path runs the binary pass and then the text pass over the
 * same file, a byte array takes one route chosen by the alert flag, and an existing array is just
 * stored. Problems are reported through the inherited logger and ErrorState, not by throwing.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace BL.PanelDetections.ParsingMessageConsumer
{
    public class DataPrsrCls : DataHdlr
    {
        /// <summary>
        /// Records parsed so far; each parser writes into the last index and then resizes by one.
        /// </summary>
        private CpDataCls[] _cpData;

        public CpDataCls[] cCpData
        {
            get => _cpData;
            set => _cpData = value;
        }

        /// <summary>
        /// Parses one byte chunk that starts with HDR_DELIMITER and stores the whole chunk in the
        /// record. Every caller in this class discards the return value, so the outcome shows only
        /// in cCpData and ErrorState.
        /// </summary>
        private bool ParseCpData(byte[] bytes)
        {
            bool bRet;

            string sAccNum;
            string sTempTime;
            try
            {
                UtilCls objUtil = new UtilCls();
                // The chunk must contain "Content-Length:" somewhere, otherwise it is rejected as
                // a bad header.
                if (Encoding.Default.GetString(bytes).Contains("Content-Length:"))
                {
                    // Offsets count bytes: the account is the 8 bytes right after the delimiter,
                    // and the time is the next 12.
                    sAccNum = Encoding.Default.GetString(bytes, HDR_DELIMITER.Length, 8).ToString();
                    if (objUtil.IsValidStr(sAccNum))
                    {
                        sTempTime = Encoding.Default.GetString(bytes, HDR_DELIMITER.Length + 8, 12).ToString();

                        if (objUtil.IsDecStr(sTempTime))
                        {
                            // Example: a time field of "230415083012" becomes "2023/04/15
                            // 08:30:12". The last slot is filled here, so the array must already
                            // hold at least one element.
                            cCpData[cCpData.Count() - 1] = new CpDataCls(
                                sAccNum,
                                new StringBuilder().
                                Append("20").
                                Append(sTempTime.Substring(0, 2)).
                                Append("/").
                                Append(sTempTime.Substring(2, 2)).
                                Append("/").
                                Append(sTempTime.Substring(4, 2)).
                                Append(" ").
                                Append(sTempTime.Substring(6, 2)).
                                Append(":").
                                Append(sTempTime.Substring(8, 2)).
                                Append(":").
                                Append(sTempTime.Substring(10, 2)).ToString(),
                                bytes);

                            // Adds a new last slot so the next parsed chunk does not overwrite
                            // this record.
                            cCpData = (CpDataCls[])objUtil.ResizeArray(cCpData, cCpData.Count() + 1);

                            bRet = true;
                        }
                        else
                        {
                            logger.ErrorWithoutException(nameof(ParseCpData), "ParseCpData1:Invalid time date: " + sTempTime);
                            ErrorState = ErrorStates.ERR_INVALID_DATE;
                            bRet = false;
                        }
                    }
                    else
                    {
                        logger.ErrorWithoutException(nameof(ParseCpData), "ParseCpData1:Invalid account: " + sAccNum);
                        ErrorState = ErrorStates.ERR_INVALID_ACCOUNT;
                        bRet = false;
                    }
                }
                else
                {
                    logger.ErrorWithoutException(nameof(ParseCpData), "ParseCpData1: Invalid header: ");
                    ErrorState = ErrorStates.ERR_INVALID_HEADER;
                    bRet = false;
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex, nameof(ParseCpData));
                ErrorState = ErrorStates.ERR_EXCEPTION;

                // On an exception the error is logged and ErrorState is set, but the method still
                // returns true.
                bRet = true;
            }

            return bRet;
        }

        /// <summary>
        /// Parses one text block with a fixed layout: '#' at index 37, the account at 13 to 20 and
        /// the time at 24 to 35. One block can produce several records, one for each qualifying
        /// segment.
        /// </summary>
        private bool ParseCpData(string sFileData)
        {
            bool bRet;
            string sAccNum;
            string sTempTime;

            try
            {
                if (sFileData.Substring(37, 1) == "#")
                {
                    UtilCls objUtil = new UtilCls();
                    sAccNum = sFileData.Substring(13, 8);

                    if (objUtil.IsValidStr(sAccNum))
                    {
                        sTempTime = sFileData.Substring(24, 12);

                        if (objUtil.IsDecStr(sTempTime))
                        {
                            // Splits the whole block on '#' and '/'. Because the pattern has
                            // capture groups, the delimiters also appear as items, but the length
                            // check below drops them.
                            string[] sData = Regex.Split(sFileData, @"(#)|(/)");

                            foreach (string str in sData)
                            {
                                // At least 25 characters are needed so that Substring(22, 3) stays
                                // in range.
                                if (str.Length >= 25)
                                {
                                    // Only segments whose characters 22 to 24 hold one of these
                                    // codes become records; all other segments are skipped.
                                    if (str.Substring(22, 3).Contains("SRV") ||
                                        str.Substring(22, 3).Contains("EMS") ||
                                        str.Substring(22, 3).Contains("EMA") ||
                                        str.Substring(22, 3).Contains("ASA") ||
                                        str.Substring(22, 3).Contains("SCS") ||
                                        str.Substring(22, 3).Contains("ALC") ||
                                        str.Substring(22, 3).Contains("ALD") ||
                                        str.Substring(22, 3).Contains("UPA") ||
                                        str.Substring(22, 3).Contains("LKG") ||
                                        str.Substring(22, 3).Contains("SMK") ||
                                        str.Substring(22, 3).Contains("CFG") ||
                                        str.Substring(22, 3).Contains("COA") ||
                                        str.Substring(22, 3).Contains("ACD"))
                                    {
                                        // For these cases the code is read from index 21 instead
                                        // of 22. The OSC, CSC, OAC and CAC checks only run on
                                        // segments that already passed the list above.
                                        bool bLargPnlId = str.Substring(22, 3).Contains("UPA") ||
                                                          str.Substring(22, 3).Contains("LKG") ||
                                                          str.Substring(22, 3).Contains("SMK") ||
                                                          str.Substring(22, 3).Contains("ALD") ||
                                                          str.Substring(21, 3).Contains("OSC") ||
                                                          str.Substring(21, 3).Contains("CSC") ||
                                                          str.Substring(21, 3).Contains("OAC") ||
                                                          str.Substring(21, 3).Contains("CAC");

                                        // A foreach iteration variable cannot be passed by ref, so
                                        // a local copy goes to the constructor.
                                        string sTempStr = str;

                                        cCpData[cCpData.Count() - 1] = new CpDataCls(
                                             sAccNum,
                                             new StringBuilder().
                                            Append("20").
                                            Append(sTempTime.Substring(0, 2)).
                                            Append("/").
                                            Append(sTempTime.Substring(2, 2)).
                                            Append("/").
                                            Append(sTempTime.Substring(4, 2)).
                                            Append(" ").
                                            Append(sTempTime.Substring(6, 2)).
                                            Append(":").
                                            Append(sTempTime.Substring(8, 2)).
                                            Append(":").
                                            Append(sTempTime.Substring(10, 2)).ToString(),
                                             ref sTempStr,
                                             str.Substring(bLargPnlId ? 21 : 22, 3));

                                        cCpData = (CpDataCls[])objUtil.ResizeArray(cCpData, cCpData.Count() + 1);
                                    }
                                }
                            }

                            // Reports success even when no segment qualified.
                            bRet = true;
                        }
                        else
                        {
                            logger.ErrorWithoutException(nameof(ParseCpData), "ParseCpData2:Invalid time date: " + sTempTime);
                            ErrorState = ErrorStates.ERR_INVALID_DATE;
                            bRet = false;
                        }
                    }
                    else
                    {
                        logger.ErrorWithoutException(nameof(ParseCpData), "ParseCpData2:Invalid account: " + sAccNum);
                        ErrorState = ErrorStates.ERR_INVALID_ACCOUNT;
                        bRet = false;
                    }
                }
                else
                {
                    // Unlike the byte overload, a bad header is not logged here.
                    ErrorState = ErrorStates.ERR_INVALID_HEADER;
                    bRet = false;
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex, nameof(ParseCpData));
                ErrorState = ErrorStates.ERR_EXCEPTION;
                bRet = true;
            }

            return bRet;
        }

        /// <summary>
        /// Reads the whole file as bytes, cuts it at HDR_DELIMITER and parses each piece. Opening
        /// with FileShare.ReadWrite allows reading a file that another process still has open for
        /// writing.
        /// </summary>
        private void BulkLogPrsr(string sEventFile)
        {
            byte[] bFileData;

            BinaryReader objBins = null;
            try
            {
                try
                {
                    // Only IOException is caught here; objBins then stays null and the rest is
                    // skipped. Other exceptions reach the outer catch.
                    objBins = new BinaryReader(File.Open(sEventFile, FileMode.Open, FileAccess.Read, FileShare.ReadWrite));
                }
                catch (IOException ex)
                {
                    logger.Error(ex, nameof(BulkLogPrsr));
                    ErrorState = ErrorStates.ERR_FILE_ACCESS;
                }

                if (objBins != null)
                {
                    // Starts a fresh collection with one empty slot; EventDataPrsr later appends
                    // to this same array.
                    cCpData = new CpDataCls[1];

                    bFileData = objBins.ReadBytes((int)objBins.BaseStream.Length);
                    if (bFileData != null)
                    {
                        UtilCls objUtil = new UtilCls();

                        byte[][] bTempData = new byte[1][];

                        // SplitByteArray gets both the decoded text and the raw bytes, and returns
                        // its pieces through bTempData.
                        objUtil.SplitByteArray(ref bTempData, Encoding.Default.GetString(bFileData), HDR_DELIMITER, bFileData);

                        foreach (byte[] bData in bTempData)
                        {
                            // Pieces that do not start with the delimiter, such as bytes before
                            // the first header, are ignored.
                            if (bData != null && Encoding.Default.GetString(bData).StartsWith(HDR_DELIMITER, StringComparison.Ordinal))
                            {
                                ParseCpData(bData);
                            }
                        }
                    }

                    if (objBins != null)
                    {
                        // There is no finally block, so the reader is closed explicitly on both
                        // the normal path and the exception path.
                        objBins.Close();
                    }
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex, nameof(BulkLogPrsr));
                ErrorState = ErrorStates.ERR_EXCEPTION;

                if (objBins != null)
                {
                    objBins.Close();
                }
            }
        }

        /// <summary>
        /// Reads the same file as text, splits it with the EVNT_HDR_DELIMITER regex and parses each
        /// non-empty piece. It does not reset cCpData and depends on the array created by
        /// BulkLogPrsr.
        /// </summary>
        private void EventDataPrsr(string sEventFile)
        {
            string sFileData;

            TextReader objTxt = null;

            try
            {
                sFileData = "";
                try
                {
                    objTxt = new StreamReader(sEventFile);
                }
                catch (IOException ex)
                {
                    logger.Error(ex, nameof(EventDataPrsr), "The process cannot access the file " + sEventFile);
                    ErrorState = ErrorStates.ERR_FILE_ACCESS;
                }

                if (objTxt != null)
                {
                    if ((sFileData = objTxt.ReadToEnd()) != null)
                    {
                        string[] sData = Regex.Split(sFileData, EVNT_HDR_DELIMITER);

                        foreach (string s in sData)
                        {
                            if (s != "")
                            {
                                ParseCpData(s);
                            }
                        }
                    }
                    // Set after all pieces are parsed, so it overwrites any error recorded by
                    // ParseCpData or BulkLogPrsr once the file opened.
                    ErrorState = ErrorStates.NO_ERROR;

                    if (objTxt != null)
                    {
                        objTxt.Close();
                    }
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex, nameof(EventDataPrsr));
                ErrorState = ErrorStates.ERR_EXCEPTION;

                if (objTxt != null)
                {
                    objTxt.Close();
                }
            }
        }

        /// <summary>
        /// Wraps an existing array without parsing anything.
        /// </summary>
        public DataPrsrCls(CpDataCls[] cpData)
        {
            cCpData = cpData;
        }

        /// <summary>
        /// The order matters: BulkLogPrsr creates cCpData, and EventDataPrsr adds its records after
        /// those.
        /// </summary>
        public DataPrsrCls(string sEventFile)
        {
            BulkLogPrsr(sEventFile);
            EventDataPrsr(sEventFile);
        }

        /// <summary>
        /// cCpData is reset to a single empty slot even when sTemp is null, so earlier results are
        /// discarded.
        /// </summary>
        public void ParseBinaryData(byte[] sTemp)
        {
            byte[][] bTempData;
            cCpData = new CpDataCls[1];
            if (sTemp != null)
            {
                UtilCls objUtil = new UtilCls();

                bTempData = new byte[1][];

                objUtil.SplitByteArray(ref bTempData, Encoding.Default.GetString(sTemp), HDR_DELIMITER, sTemp);

                foreach (byte[] bData in bTempData)
                {
                    if (bData != null && Encoding.Default.GetString(bData).StartsWith(HDR_DELIMITER, StringComparison.Ordinal))
                    {
                        ParseCpData(bData);
                    }
                }
            }
        }

        /// <summary>
        /// Does not reset cCpData, so the caller must first give it at least one slot, as the alert
        /// constructor does.
        /// </summary>
        public void ParseStringData(string sFileData)
        {
            ParseCpData(sFileData);
        }

        /// <summary>
        /// An alert buffer is decoded as ASCII and parsed as a text block; anything else goes
        /// through the binary chunk parser.
        /// </summary>
        public DataPrsrCls(byte[] binaryData, bool isAlert)
        {
            if (!isAlert)
            {
                ParseBinaryData(binaryData);
            }
            else
            {
                cCpData = new CpDataCls[1];
                // ASCII decoding turns any byte above 0x7F into '?', which keeps the fixed text
                // offsets unchanged.
                this.ParseStringData(Encoding.ASCII.GetString(binaryData));
            }
        }
    }
}
