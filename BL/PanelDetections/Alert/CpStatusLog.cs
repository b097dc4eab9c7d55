/*
 * Holds one status record from a cellular communication module and fills it by cutting a
 * fixed-width text message at set character offsets. The parameterless constructor sets defaults
 * that mark the record as not valid, and the string constructor applies those defaults before it
 * calls FromMessage. FromMessage reads the first 58 characters itself and hands the optional tail
 * to the Get helpers. Each helper checks the message length and returns null, instead of throwing,
 * when its part is missing or cannot be read.
 */
using System;
using WeR.Infrastructure.Interfaces.AdlEventModel;

namespace BL.PanelDetections.Alert
{
    [Serializable]
    public class CpStatusLog : ICpStatusLog
    {
        private WeR.Infrastructure.Enums.AdlEventModel.EventLogType logType;
        private int gSMModuleModel;
        private string moduleVersion;
        private string iMEI;
        private string sIMICCId;
        private int? mCC;
        private int? mNC;
        private WeR.Infrastructure.Enums.AdlEventModel.AttachedNetworkType attachedNetworkType;
        private int? radioSignalStrengthIndicator;
        private int? bER;
        private uint? testSequenceId;
        private WeR.Infrastructure.Enums.AdlEventModel.PSTNStatus? pstnStatus;
        private WeR.Infrastructure.Enums.AdlEventModel.EthernetStatus? ethernetStatus;
        private uint? ipAddress;
        private string blacklistedCellularNetwork;

        #region Properties

        public WeR.Infrastructure.Enums.AdlEventModel.EventLogType LogType { get => logType; set => logType = value; }
        public int GSMModuleModel { get => gSMModuleModel; set => gSMModuleModel = value; }
        public string ModuleVersion { get => moduleVersion; set => moduleVersion = value; }
        public string IMEI { get => iMEI; set => iMEI = value; }
        public string SIMICCId { get => sIMICCId; set => sIMICCId = value; }
        public int? MCC { get => mCC; set => mCC = value; }
        public int? MNC { get => mNC; set => mNC = value; }
        public WeR.Infrastructure.Enums.AdlEventModel.AttachedNetworkType AttachedNetworkType { get => attachedNetworkType; set => attachedNetworkType = value; }
        public int? RadioSignalStrengthIndicator { get => radioSignalStrengthIndicator; set => radioSignalStrengthIndicator = value; }
        public int? BER { get => bER; set => bER = value; }
        public uint? TestSequenceId { get => testSequenceId; set => testSequenceId = value; }
        public WeR.Infrastructure.Enums.AdlEventModel.PSTNStatus? PstnStatus { get => pstnStatus; set => pstnStatus = value; }
        public WeR.Infrastructure.Enums.AdlEventModel.EthernetStatus? EthernetStatus { get => ethernetStatus; set => ethernetStatus = value; }
        public uint? IpAddress { get => ipAddress; set => ipAddress = value; }
        public string BlacklistedCellularNetwork { get => blacklistedCellularNetwork; set => blacklistedCellularNetwork = value; }

        #endregion

        #region Constructors
        /// <summary>
        /// The defaults are LogNotValid, empty strings and null for every optional value, so a
        /// record built from a null or empty message reports itself as not valid.
        /// </summary>
        public CpStatusLog()
        {
            LogType = WeR.Infrastructure.Enums.AdlEventModel.EventLogType.LogNotValid;
            GSMModuleModel = 0;
            ModuleVersion = "";
            IMEI = "";
            SIMICCId = "";
            MCC = null;
            MNC = null;
            AttachedNetworkType = WeR.Infrastructure.Enums.AdlEventModel.AttachedNetworkType.Unknown;
            RadioSignalStrengthIndicator = null;
            BER = null;
            TestSequenceId = null;
            PstnStatus = null;
            EthernetStatus = null;
            IpAddress = null;
            BlacklistedCellularNetwork = null;
        }
        public CpStatusLog(string fromMsg):this()
        {
            FromMessage(fromMsg);
        }
        #endregion
        #region Methods
        /// <summary>
        /// Fields map to character offsets: 4 is the log type and 5-6 the module model, both hex;
        /// 7-11 version, 12-26 IMEI, 27-46 SIM ICCID, 47-49 MCC, 50-52 MNC, 53 network type, 54-55
        /// RSSI and 56-57 BER are decimal. These steps have no guard, so a non-empty message
        /// shorter than 58 characters, or one with a bad digit in these fields, throws out of this
        /// method. Properties assigned before the failing field keep their new values.
        /// </summary>
        public void FromMessage(string msg)
        {
            if (!string.IsNullOrEmpty(msg))
            {
                LogType = (WeR.Infrastructure.Enums.AdlEventModel.EventLogType)int.Parse(msg.Substring(4, 1), System.Globalization.NumberStyles.HexNumber);
                GSMModuleModel = int.Parse(msg.Substring(5, 2), System.Globalization.NumberStyles.HexNumber);
                // Leading zeros are stripped, so "00123" becomes "123" and an all-zero field
                // becomes an empty string.
                ModuleVersion = msg.Substring(7, 5).TrimStart(new char[] { '0' });
                IMEI = msg.Substring(12, 15);
                SIMICCId = msg.Substring(27, 20).TrimStart(new char[] { '0' });
                MCC = System.Convert.ToInt32(msg.Substring(47, 3));
                MNC = System.Convert.ToInt32(msg.Substring(50, 3));
                AttachedNetworkType = (WeR.Infrastructure.Enums.AdlEventModel.AttachedNetworkType)int.Parse(msg.Substring(53, 1));
                // The raw two-digit reading is stored as a 0-100 level from GetGSMLevelFromRSSI,
                // not as the RSSI itself.
                RadioSignalStrengthIndicator = GetGSMLevelFromRSSI(int.Parse(msg.Substring(54, 2)));
                BER = System.Convert.ToInt32(msg.Substring(56, 2));
                TestSequenceId = GetTestSequenceId(msg);
                PstnStatus = GetPstnStatus(msg);
                EthernetStatus = GetEthernetStatus(msg);
                IpAddress = GetIpAddress(msg);
                BlacklistedCellularNetwork = GetBlacklistedCellularNetwork(msg);
            }
        }
        #region GetIdentifier
        /// <summary>
        /// Reads eight hex digits at offsets 58-65 and needs at least 66 characters.
        /// </summary>
        public uint? GetTestSequenceId(string message)
        {
            if (message.Length < 66)
            {
                return null;
            }
            else
            {
                try
                {
                    // int.Parse with HexNumber reads all eight digits as a two's-complement value,
                    // so "FFFFFFFF" parses to -1 and the uint cast turns it back into 4294967295;
                    // "0000001A" gives 26.
                    return (uint)int.Parse(message.Substring(58, 8), System.Globalization.NumberStyles.HexNumber);
                }
                catch (Exception ex)
                {
                    return null;
                }
            }
        }
        /// <summary>
        /// Inputs below 4 give 0. From 4 up the result is 10 plus 5 per step, so 4 gives 10, 12
        /// gives 50 and 21 gives 95. Inputs of 22 and above give 100, and negative inputs also give
        /// 0.
        /// </summary>
        public static int GetGSMLevelFromRSSI(int rssi)
        {
            if (rssi < 4) return 0;
            if (rssi < 22) return (rssi - 4) * 5 + 10;

            return 100;
        }
        /// <summary>
        /// Reads only the character at offset 66 but needs the message to reach 76 characters, the
        /// end of the PSTN, Ethernet and address block. A partial block therefore yields null for
        /// all three values.
        /// </summary>
        public WeR.Infrastructure.Enums.AdlEventModel.PSTNStatus? GetPstnStatus(string message)
        {
            if (message.Length < 76)
            {
                return null;
            }
            else
            {
                try
                {
                    string tmp = message.Substring(66, 1);
                    // "N" or "n" maps to Unknown. Any other hex digit is cast straight to the
                    // enum, and a non-hex character lands in the catch and gives null.
                    if (tmp.ToUpper() == "N")
                    {
                        return WeR.Infrastructure.Enums.AdlEventModel.PSTNStatus.Unknown;
                    }
                    else
                    {
                        return (WeR.Infrastructure.Enums.AdlEventModel.PSTNStatus?)int.Parse(tmp, System.Globalization.NumberStyles.HexNumber);
                    }
                }
                catch (Exception ex)
                {
                    return null;
                }
            }
        }
        /// <summary>
        /// Follows the same scheme as GetPstnStatus, using the character at offset 67.
        /// </summary>
        public WeR.Infrastructure.Enums.AdlEventModel.EthernetStatus? GetEthernetStatus(string message)
        {
            if (message.Length < 76)
            {
                return null;
            }
            else
            {
                try
                {
                    string tmp = message.Substring(67, 1);
                    if (tmp.ToUpper() == "N")
                    {
                        return WeR.Infrastructure.Enums.AdlEventModel.EthernetStatus.Unknown;
                    }
                    else
                    {
                        return (WeR.Infrastructure.Enums.AdlEventModel.EthernetStatus?)int.Parse(tmp, System.Globalization.NumberStyles.HexNumber);
                    }
                }
                catch (Exception ex)
                {
                    return null;
                }
            }
        }
        /// <summary>
        /// Reads eight hex digits at offsets 68-75 as one 32-bit value, with the first pair as the
        /// most significant byte, so "0A000001" gives 167772161. Values above 7FFFFFFF pass through
        /// a negative int and come back through the uint cast, as in GetTestSequenceId.
        /// </summary>
        public uint? GetIpAddress(string message)
        {
            if (message.Length < 76)
            {
                return null;
            }
            else
            {
                try
                {

                    return (uint)int.Parse(message.Substring(68, 8), System.Globalization.NumberStyles.HexNumber);
                }
                catch (Exception ex)
                {
                    return null;
                }
            }
        }
        /// <summary>
        /// Requires at least 84 characters and returns the six at offsets 76-81 untrimmed; offsets
        /// 82-83 are not read.
        /// </summary>
        public string GetBlacklistedCellularNetwork(string message)
        {
            if (message.Length < 84)
            {
                return null;
            }
            else
            {
                try
                {

                    return message.Substring(76, 6);
                }
                catch (Exception ex)
                {
                    return null;
                }
            }
        }
        #endregion
        #endregion  

    }
}
