/*
 * Decodes one activity record into a timestamp, device type, signal ID and temperature. It reads
 * either a packed binary frame or a fixed-position text record that comes with its date. Both
 * constructors report bad input through the inherited logger and ErrorState rather than throwing
 * to the caller.
 */
using System;
using WeR.DataAccess;

namespace BL.PanelDetections.ParsingMessageConsumer
{
    /// This class represents Activity data stream
    public class ActvtDataCls : DataHdlr
    {
        #region Constants
        /// <summary>
        /// Sensor IDs at or above this value are stored in iDevTypeId as 0, while iCpDvId keeps the
        /// raw value.
        /// </summary>
        private const short MAX_ACTV_DV_TYPE = 8;
        #endregion
        #region Properties
        public DateTime dActvtDt { get; set; }
        public short iDevTypeId { get; set; }
        public short iSigId { get; set; }
        public short iTemprtr { get; set; }
				public short iCpDvId { get; set; } // CpDvId Ver0.99.00h
        public DateTime DateTimeUtc { get; set; }
        public bool IsSupervisory { get; set; }
        #endregion
        #region Constructor
        /// <summary>
        /// Constructor initiating variables
        /// </summary>
        public ActvtDataCls()
        {
				}
							/// <summary>
        /// Constructor initiating variables
        /// </summary>
        /// <param name="iData">Activity data</param>
        public ActvtDataCls(byte[] iData)
        {
            int iIndex;
            // Holds the nine unpacked fields in order: year offset, month, day, hour, minute,
            // second, sensor ID, signal ID and temperature.
            byte[] iActvtData = new byte[9];
            // The packed payload starts right after the delimiter, and the reads below go up to
            // iIndex + 6.
            iIndex = ACT_DELIMITER.Length;
            // Frames shorter than 12 bytes are skipped with no log and no ErrorState set, so every
            // property stays at its default.
            if (iData.Length >= 12)
            {
                iActvtData[0] = (byte)(iData[iIndex] & 0xF);
                iActvtData[1] = (byte)((iData[iIndex] & 0xF0) >> 4);
                iActvtData[2] = (byte)(iData[iIndex + 1] & 0x1F);
                // The hour spans two bytes: the low 2 bits of byte 2 become bits 3–4 and the top 3
                // bits of byte 1 become bits 0–2, so 0x60 and 0x02 give (2<<3)+3 = 19.
                iActvtData[3] = (byte)(((iData[iIndex + 2] & 0x3) << 3) + ((iData[iIndex + 1] & 0xE0) >> 5));
                iActvtData[4] = (byte)((iData[iIndex + 2] & 0xFC) >> 2);
                iActvtData[5] = (byte)(iData[iIndex + 3] & 0x3F);
                iActvtData[6] = iData[iIndex + 4];	// Get Sensor ID (Ver0.99.00d)
                iActvtData[7] = (byte)(iData[iIndex + 5] & 0xF);
                // Temperature takes its low nibble from the high nibble of byte 5 and its high
                // nibble from byte 6, so 0x50 and 0x02 give 0x20+5 = 37.
                iActvtData[8] = (byte)(((iData[iIndex + 6] & 0xF) << 4) + ((iData[iIndex + 5] & 0xF0) >> 4));
                if (iActvtData[0] < 20 && iActvtData[1] <= 12 && iActvtData[2] <= 31 && iActvtData[3] <= 23 && iActvtData[4] <= 59 && iActvtData[5] <= 59)
                {
                    // The year is an offset from 2011, so 5 gives 2016.
                    this.dActvtDt = new DateTime(iActvtData[0] + 2011, iActvtData[1], iActvtData[2], iActvtData[3], iActvtData[4], iActvtData[5]);
                    if (iActvtData[6] <= 64 && iActvtData[7] <= 4)
                    {
                        this.iCpDvId = iActvtData[6];
                        // For example, sensor 10 stores iCpDvId 10 and iDevTypeId 0, while sensor
                        // 3 stores 3 in both.
                        this.iDevTypeId = (short)((iActvtData[6] < MAX_ACTV_DV_TYPE ? iActvtData[6] : 0));
                        this.iSigId = iActvtData[7];
                        this.iTemprtr = iActvtData[8];
                    }
                    else
                    {
                        logger.ErrorWithoutException(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name,
                                         "Invalid activity parameters: " + iActvtData[6].ToString() + iActvtData[7].ToString());
                        this.ErrorState = ErrorStates.ERR_ACTVT_PARAMS;
                    }
                }
            }
        }
        /// <summary>
        /// Constructor initiating variables
        /// </summary>
        /// <param name="sData">Activity data</param>
        /// <param name="tDt">Date</param>
        public ActvtDataCls(string sData, string sType, DateTime tDt)
        {
            try
            {
                this.dActvtDt = tDt;
                // The device type is read from characters 26–28 as a decimal number; a short
                // string or non-numeric text throws and is handled by the catch block.
                if (Int16.Parse(sData.Substring(26, 3)) <= 64)
                {
                    this.iDevTypeId = Int16.Parse(sData.Substring(26, 3));
                    // "OSC" maps to signal 1 and any other type maps to 2.
                    this.iSigId = (short)(sType == "OSC" ? 1 : 2);
                }
                else
                {
                    logger.ErrorWithoutException(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name,
                                    "Invalid activity parameters: " + sData.Substring(26, 3));
                    this.ErrorState = ErrorStates.ERR_ACTVT_PARAMS;
                }
            }
            catch (Exception e)
            {
                this.ErrorState = ErrorStates.ERR_EXCEPTION;
                logger.ErrorWithoutException(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name,
                                    "Exception in ActvtDataCls ", e);
            }
        }
        #endregion
    }
}
