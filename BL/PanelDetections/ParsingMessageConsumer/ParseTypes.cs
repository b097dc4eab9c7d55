using System;
using WeR.Infrastructure.Enums.AdlEventModel;

namespace BL.PanelDetections.ParsingMessageConsumer
{
    /// <summary>
    /// Utility class for parsing string values to enum types
    /// </summary>
    public static class ParseTypes
    {
        /// <summary>
        /// Converts device type string to DEVICE_TYPE enum
        /// </summary>
        /// <param name="deviceTypeString">Device type string (VR, MR, XR, etc.)</param>
        /// <returns>Corresponding DEVICE_TYPE enum value</returns>
        public static DEVICE_TYPE GetDeviceType(string deviceTypeString)
        {
            // Matching is exact and case-sensitive, so "vr" falls to the default.
            switch (deviceTypeString)
            {
                case "VR": return DEVICE_TYPE.Vr;
                // Several codes share one enum value, so the mapping cannot be reversed to recover
                // the original code.
                case "MR": case "MC": return DEVICE_TYPE.Mobile;
                case "XR": return DEVICE_TYPE.Sm;
                case "FR": return DEVICE_TYPE.Fire;
                case "WR": return DEVICE_TYPE.Panic;
                case "CE": return DEVICE_TYPE.Cell;
                case "B1": case "B4": return DEVICE_TYPE.XTBasic;
                case "B5": return DEVICE_TYPE.XTSecure;
                case "B3": case "BT": return DEVICE_TYPE.XTCell;
                case "B6": return DEVICE_TYPE.IonGps;
                case "GR": return DEVICE_TYPE.Convert;
                case "FD": return DEVICE_TYPE.Finex;
                case "BL": return DEVICE_TYPE.Fob;
                // Null, empty and unknown codes all map here rather than throwing, so a typo in a
                // code silently becomes LogicOnly.
                default: return DEVICE_TYPE.LogicOnly;
            }
        }

        /// <summary>
        /// Converts dual communication status string to DualCommunicationStatusTypes enum
        /// </summary>
        /// <param name="dualCommunicationStatusTypeString">Dual communication status string (X, I, N, A)</param>
        /// <returns>Corresponding DualCommunicationStatusTypes enum value</returns>
        public static DualCommunicationStatusTypes GetDualCommunicationStatusType(string dualCommunicationStatusTypeString)
        {
            switch (dualCommunicationStatusTypeString)
            {
                case "X":
                    return DualCommunicationStatusTypes.Active;
                case "I":
                    return DualCommunicationStatusTypes.Idle;
                case "N":
                    return DualCommunicationStatusTypes.NotActive;
                case "A":
                    return DualCommunicationStatusTypes.Anomaly;
                // Null and unlisted codes, including lowercase letters, yield Unknown instead of
                // an error.
                default:
                    return DualCommunicationStatusTypes.Unknown;
            }
        }

        /// <summary>
        /// Converts EHCP protocol message string to PROTOCOL_TYPE enum
        /// </summary>
        /// <param name="msg">EHCP message string (P, E, Z, R)</param>
        /// <returns>Corresponding PROTOCOL_TYPE enum value</returns>
        /// <exception cref="ArgumentOutOfRangeException">Thrown when message string doesn't match expected values</exception>
        public static PROTOCOL_TYPE GetTranslateTypeOfProtocol(string msg)
        {
            if (msg == "P") return PROTOCOL_TYPE.Octagon;
            if (msg == "E") return PROTOCOL_TYPE.AlertControl;
            if (msg == "Z") return PROTOCOL_TYPE.Z_Duress;
            if (msg == "R") return PROTOCOL_TYPE.Reserved;
            // Unlike the other two parsers, this one has no fallback value: null, lowercase or any
            // unlisted code throws, so callers must catch or pre-validate.
            throw new ArgumentOutOfRangeException($"EHCP PROTOCOL = {msg} is Out Of Range!!!");
        }
    }
}
