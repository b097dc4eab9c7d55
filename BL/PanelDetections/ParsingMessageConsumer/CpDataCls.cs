/*
 * Holds one panel message's parsed contents: account, timestamp, file identifier, activity
 * records, activity alerts and panel detection records, each exposed through a plain get/set
 * property. Two constructors fill it. One splits a raw byte buffer into activity records on
 * ACT_DELIMITER. The other builds a single activity or alert record from text, picked by a
 * three-letter type code. The default constructor leaves every array null.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Text;
using WeR.Infrastructure.Interfaces.Helpers;
using log4net;
using BL.PanelDetections.ParsingMessageConsumer;
using PDBusiness = BL.PanelDetections;


namespace BL.PanelDetections.ParsingMessageConsumer
{
    public class CpDataCls : DataHdlr
	{
        private string? errorStr;
        private string? cpAccount;
        private string? fileIdent;
        private DateTime dateTime;
        private ActvtDataCls[] activityData;
        private ActvtAlertCls[] activityAlerts;
        private PanelDetectionRecord[] posaData;
        /// <summary>
        /// Nullable and set by neither filling constructor, so it stays null until a caller assigns
        /// it.
        /// </summary>
        private bool? shouldAnalyze;
        public string? sErrorStr
        {
            get
            { 
		    	return errorStr;
	    	}
            set
            { 
		    	errorStr = value;
	    	}
        }
        public string? sCpAccount
        {
            get
            { 
		    	return cpAccount;
	    	}
            set
            { 
		    	cpAccount = value;
	    	}
        }
        public string? sFileIdent
        {
            get
            { 
		    	return fileIdent;
	    	}
            set
            { 
		    	fileIdent = value;
	    	}
        }
        public DateTime dDateTime 
	    {
            get
	        { 
		    	return dateTime;
	    	}
            set
            { 
		    	dateTime = value;
	    	}
        }
        public ActvtDataCls[] cActvtData 
	    {
            get
	        { 
		    	return activityData;
	    	}
            set
            { 
		    	activityData = value;
	    	}
        }
        public ActvtAlertCls[] cActvtAlrt 
	    {
            get
	        { 
		    	return activityAlerts;
	    	}
            set
            { 
		    	activityAlerts = value;
	    	}
        }
        public PanelDetectionRecord[] cPoSAData 
	    {
            get
	        { 
		    	return posaData;
	    	}
            set
            { 
		    	posaData = value;
	    	}
        }
        public bool? ShouldAnalyze
        {
            get
            { 
		    	return shouldAnalyze;
	    	}
            set
            { 
		    	shouldAnalyze = value;
	    	}
        }
        public CpDataCls()
        {
        }

        public CpDataCls(string sAccount, string sDt, byte[] bytes)
        {
            sCpAccount = sAccount;
            // DateTime.Parse uses the current culture and throws FormatException on text it cannot
            // read.
            dDateTime = DateTime.Parse(sDt);
            //Use the backup time (the current time) when the panel's time is implausible
            DateTime backupTime = WeR.Infrastructure.Interfaces.Helpers.DateTimeService.Get(DateTimeProviderTypeEnum.Current)!.Value;
            DateTime maxDate = backupTime.AddDays(1); //After all, CP time could be ahead of ours. By a day.
            //If the date doesn't look right, replace it with our current instance
            dDateTime = dDateTime > maxDate ? backupTime : dDateTime;
            // The array starts with one slot holding an empty ActvtDataCls; if no activity piece
            // is found, that empty record is what remains.
            cActvtData = new ActvtDataCls[1];
            cActvtData[0] = new ActvtDataCls();
            // The 24 bytes right after the header delimiter are the identifier; a shorter buffer
            // makes GetString throw ArgumentOutOfRangeException.
            sFileIdent = Encoding.Default.GetString(bytes, HDR_DELIMITER.Length, 24);

            UtilCls util = new UtilCls();
            // Passed by ref so SplitByteArray can replace this one-slot array with the pieces it
            // finds.
            byte[][] activityArray = new byte[1][];
            util.SplitByteArray(ref activityArray, Encoding.Default.GetString(bytes), ACT_DELIMITER, bytes);

            //and fill array with actual data only
            foreach (byte[] val in activityArray)
            {
                // Keeps only pieces that begin with ACT_DELIMITER; a piece shorter than the
                // delimiter makes Substring throw.
                if (val != null && (Encoding.Default.GetString(val).Substring(0, ACT_DELIMITER.Length)) == ACT_DELIMITER)
                {
                    // Fills the last slot, then grows the array by one, so it always ends with a
                    // spare slot. For example, two activities give slot 0 and slot 1 filled, plus
                    // a third slot left as ResizeArray creates it.
                    cActvtData[cActvtData.Count() - 1] = new ActvtDataCls(val);
                    cActvtData = (ActvtDataCls[])util.ResizeArray(cActvtData, cActvtData.Count() + 1);
                }
            }
        }
        public CpDataCls(string sAccount, string sDt, ref string sData, string sType)
        {
            sCpAccount = sAccount;
            dDateTime = DateTime.Parse(sDt);
            // OSC and CSC become one activity record; the codes below become one alert record; any
            // other code leaves both arrays null.
            if (sType == "OSC" || sType == "CSC")
            {
                cActvtData = new ActvtDataCls[1];
                cActvtData[0] = new ActvtDataCls(sData, sType, dDateTime);
            }
            if (sType == "ALC" || sType == "ASA" ||
                sType == "EMS" || sType == "DUP" ||
                sType == "AUP" || sType == "ALK" ||
                sType == "DLK" || sType == "EMA" ||
                sType == "SRV" || sType == "OAC" ||
                sType == "CAC" || sType == "DSM" ||
                sType == "ASM" || sType == "OAL" ||
                sType == "DAL" || sType == "CFG" ||
                sType == "COA")
            {
                cActvtAlrt = new ActvtAlertCls[1];
                cActvtAlrt[0] = new ActvtAlertCls(sData, sType, dDateTime);
            }
        }
	}
}
