/*
 * Splits a fixed-width activity-alert record into parameter strings, choosing the field layout
 * from the three-letter alert code. The constructor stores the code and timestamp, then reads
 * fields starting at character 25 of the raw data. Codes that match no branch leave iParameters
 * null.
 */
using System;

namespace BL.PanelDetections.ParsingMessageConsumer
{
    public class ActvtAlertCls : DataHdlr
    {
        public ActvtAlertCls(string sData, string sAlrt, DateTime tDt)
        {
            this.sAlert = sAlrt;
            this.dActvtDt = tDt;

            // Four two-character fields at offsets 25, 27, 29 and 31, so sData needs at least 33
            // characters or Substring throws ArgumentOutOfRangeException.
            if (this.sAlert == "ASA" || this.sAlert == "EMS" || this.sAlert == "EMA")
            {
                this.iParameters = new string[4];
                this.iParameters[0] = sData.Substring(25, 2);
                this.iParameters[1] = sData.Substring(27, 2);
                this.iParameters[2] = sData.Substring(29, 2);
                this.iParameters[3] = sData.Substring(31, 2);
            }
            // Widths 1, 1, 2, 2, 2 also span offsets 25 to 32.
            if (this.sAlert == "ALC")
            {
                this.iParameters = new string[5];
                this.iParameters[0] = sData.Substring(25, 1);
                this.iParameters[1] = sData.Substring(26, 1);
                this.iParameters[2] = sData.Substring(27, 2);
                this.iParameters[3] = sData.Substring(29, 2);
                this.iParameters[4] = sData.Substring(31, 2);
            }
            // Widths 1, 2, 2 cover offsets 25 to 29, needing at least 30 characters.
            if (this.sAlert == "OAL" || this.sAlert == "DAL")
            {
                this.iParameters = new string[3];
                this.iParameters[0] = sData.Substring(25, 1);
                this.iParameters[1] = sData.Substring(26, 2);
                this.iParameters[2] = sData.Substring(28, 2);
            }
            if (this.sAlert == "OAC" || this.sAlert == "CAC")
            {
                this.iParameters = new string[4];
                this.iParameters[0] = sData.Substring(25, 1);
                this.iParameters[1] = sData.Substring(26, 2);
                this.iParameters[2] = sData.Substring(28, 1);
                this.iParameters[3] = sData.Substring(29, 2);
            }
            // These codes read nothing from sData, so any length works; "0" fills the single slot.
            if ((this.sAlert == "DUP" || this.sAlert == "AUP") || this.sAlert == "ALK" || this.sAlert == "DLK" || this.sAlert == "DSM" || this.sAlert == "ASM" || this.sAlert == "CFG" || this.sAlert == "COA")
            {
                this.iParameters = new string[1];
                this.iParameters[0] = "0";
            }
            if (this.sAlert == "SRV")
            {
                this.iParameters = new string[1];
                // A one-character field, so sData needs at least 26 characters.
                this.iParameters[0] = sData.Substring(25, 1);
            }
        }

        public DateTime dActvtDt { get; set; }

        /// <summary>
        /// The constructor does not set this, so it stays 0 unless assigned elsewhere.
        /// </summary>
        public short iDevId { get; set; }

        public string sAlert { get; set; }

        public string[] iParameters { get; set; }
    }
}
