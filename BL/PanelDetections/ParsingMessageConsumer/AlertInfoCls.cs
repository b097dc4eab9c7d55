/*
 * Builds one day's alert report for a cp. GetAlertInfo first calls GetReportRules, which loads the
 * report rules and keeps each one through IsRuleValid against an hourly mask from GetNotAtHome.
 * GetInfo then runs one SQL aggregate per rule, tests the value against stored probability and
 * threshold statistics, and folds the results into groups and a weighted overall grade. Each
 * database step opens its own AlertHdlrDbCls and disposes it. A failure is logged and not
 * rethrown, so callers get partial results instead of exceptions. GetInfo finds group boundaries
 * from changes in iGroupId, so rules must arrive sorted by group.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using ADLResources;
using WeR.Infrastructure.Logging;
using WeR.Infrastructure.Logging.Entites;

namespace BL.PanelDetections.ParsingMessageConsumer
{
    /// <summary>
    /// Holds no instance state: every tuning value is a constant and the only shared member is the
    /// static logger, so instances can be created freely and each call stands alone.
    /// </summary>
    class AlertInfoCls
    {
        // Overall grade computation parameters
        const double REF_CNT = 5;
        /// <summary>
        /// Weights of the overall grade at the end of GetInfo. They add up to 1.0, so the total
        /// stays on the same scale as its inputs. The average rule grade has weight 0, so it is
        /// computed but never moves the total.
        /// </summary>
        const double WGT_CNT = 0.2;
        const double WGT_AVG = 0.0;
        const double WGT_MAX = 0.5;
        const double WGT_VAL = 0.3;
        
        // Threshold definitions for whether alert records found to really exist
        const double TH_LW_PROBLT = 0.07;
        /// <summary>
        /// Together with TH_LW_PROBLT above, these bound the stored probability for presence-type
        /// rules: an Unexpected rule fires only below 0.07, and an Expected rule only above 0.93.
        /// </summary>
        const double TH_HGH_PROBLT = 0.93;
        /// <summary>
        /// Share of the hours in a rule period that must be flagged in the hourly mask for
        /// IsRuleValid to pass, for example 3 of 4 hours.
        /// </summary>
        const double AT_HM_VLD_TH = 0.75;
        /// <summary>
        /// Analysis type that makes a rule query [ActionTbl] and sum [iNumOfActvt]; every other
        /// type uses [ClusterTbl] and [ActvtCount].
        /// </summary>
        const int ACTION_ID = 2;
        const int CLUST_ID = 3;
        const int DOOR_DV_TYPE = 2;
        /// <summary>
        /// Threshold type given to a type-3 (both directions) rule that fails the presence check,
        /// so it keeps only its upper-limit tests.
        /// </summary>
        const int AT_HM_TH_VAL = 2;

        // Day change hours settings
        const string NIGHT_CROSS1 = "00:00:00";
        /// <summary>
        /// Bounds of a full day in HH:mm:ss (style 108) form, used when a rule period wraps past
        /// midnight.
        /// </summary>
        const string NIGHT_CROSS2 = "23:59:59";

        // Rule grade constants
        const int VAL_LVL_MX = 10;
        /// <summary>
        /// Value grades given to a rule outcome: "ko" scores 10, "warn" scores 8 and "ok" scores 0.
        /// </summary>
        const int VAL_LVL_MID = 8;
        /// <summary>
        /// Overall-grade cut points for severity labels; each comparison is strictly greater-than,
        /// so a total of exactly 9 is labelled LVL_MED.
        /// </summary>
        const double SVRT_HIGH = 9;
        const double SVRT_MID = 8;
        const double SVRT_LOW = 5;
        /// <summary>
        /// A rule period ending at or before this hour is matched to sDate by the date of EndTime;
        /// later periods are matched by the date of StartTime.
        /// </summary>
        const int HOUR_12 = 12;
        /// <summary>
        /// Minimum stored probability before a threshold rule is evaluated: more than 0.7 for low
        /// and two-way rules, and more than 0.5 for upper-limit (type 2) rules.
        /// </summary>
        const double TH_MIN_PROBLT_LOW = 0.7;
        const double TH_MIN_PROBLT_HIGH = 0.5;
        /// <summary>
        /// Device ids compared as strings against ActvtReportRules.sActvtType, which GetReportRules
        /// fills from an integer column.
        /// </summary>
        const int FRIDGE_TYPE = 1;
        const int RESTROOM_TYPE = 4;
        const int BATHROOM_TYPE = 5;
        /// <summary>
        /// Device group and device id of combined clusters, which IsCombined checks for and the
        /// bathroom queries subtract restroom time from.
        /// </summary>
        const int COMBINED_ACTVT_BASE = 20;

        /// <summary>
        /// Static and shared by all instances; each method logs its own name when it swallows an
        /// exception.
        /// </summary>
        protected static readonly Logger logger = new Logger(typeof(Parser), WeRLogicalUnit.PanelDetections);

        /// <summary>
        /// Checks whether the change-point participates in a combined activity
        /// </summary>
        /// <param name="sCpId"> change-point identifier</param>
        bool IsCombined(string sCpId)
        {
            try
            {
                AlertHdlrDbCls objDB = null;
                bool bRes = false;

                try
                {
                    objDB = new AlertHdlrDbCls();

                    // The cp counts as combined when the [iDevRoomId] lookup for an installation
                    // row with this cp and device group 20 returns a non-zero value. Any database
                    // error is logged and the method returns false, so the combined bathroom
                    // queries are not used.
                    bRes = (objDB.GetId("[InstallationTbl]", "[iDevRoomId]", "[iCpId]=" + sCpId + " AND [iAssociatedDevGroup]=" + COMBINED_ACTVT_BASE.ToString()) != 0) ? true : false;
                    // Disposed here on success. The catch disposes only if the constructor got far
                    // enough to assign objDB.
                    objDB.Dispose();
                }
                catch (Exception ex)
                {
                    logger.Error(ex, "IsCombined");
                    if (objDB != null)
                        objDB.Dispose();
                }

                return bRes;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// GetMinDuration return the minimum duration for a specific activity
        /// </summary>
        /// <param name="sXmlDevStr">Activity device XML type</param>
        /// <param name="sCpId">The change point id</param>
        string GetMinDuration(string sXmlDevStr, string sCpId)
        {
            try
            {
                AlertHdlrDbCls objDB = null;
                int iRes = 0;

                try
                {
                    objDB = new AlertHdlrDbCls();

                    // Follows the cp's activity logic set to the device with the given type text
                    // and reads its iMinDuration. If the lookup fails, "0" is returned, which
                    // turns the callers' duration filters into ">=0" or ">0".
                    iRes = objDB.GetId("CpUsrTbl INNER JOIN ActvtLogicTbl ON CpUsrTbl.ActvtLogicTbl_iSetId = ActvtLogicTbl.iSetId INNER JOIN ActvtDevTbl ON ActvtLogicTbl.iDevId = ActvtDevTbl.ActivityDevId", "ActvtLogicTbl.iMinDuration", "CpUsrTbl.iCpId=" + sCpId + " AND ActvtDevTbl.ActivityDevType='" + sXmlDevStr + "'");
                    objDB.Dispose();
                }
                catch (Exception ex)
                {
                    logger.Error(ex, "GetMinDuration");
                    if (objDB != null)
                        objDB.Dispose();
                }

                // Returned as a string because callers splice it directly into SQL text.
                return iRes.ToString();
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// GetInfo gathers all the relevant activities in a well defined group data structure
        /// </summary>
        /// <param name="iCpId">The cp id we are handling</param>
        /// <param name="sDate">The date we are handling represented by a string</param>
        /// <param name="pRuleParmsList">The report rules to evaluate</param>
        ActvtInfReport GetInfo(int iCpId, string sDate, ref List<ActvtReportRules> pRuleParmsList)
        {
            try
            {
                // Compose the resulting alert object
                ActvtInfReport pInfo = new ActvtInfReport();
                // Holds only the groups that turned out valid, in the order they close.
                // FormatAlertString numbers entries by this list's count.
                pInfo.pRepGrp = new List<ActvtInfGroup>();

                ActvtInfGroup pCurGroup = null;
                SqlDataReader objReader = null;
                AlertHdlrDbCls objDB = null;
                string sCpId, sTblJoin, sCond, sClcCond, sVal;
                int iCurRuleSet;
                double dProb, dAvg;
                // bIsAlert means the rule type matched a case and a query was built. bIsGrpAlrt
                // means this rule produced an abnormal outcome text. bIsRuleUnconditional means
                // the outcome was "no activity" or a missing expected event.
                bool bIsAlert, bIsGrpAlrt, bIsRuleUnconditional;

                // Iterate all relevant alert rules
                try
                {
                    // A single connection serves every rule query of the report. IsCombined and
                    // GetMinDuration still open their own connections on each call.
                    objDB = new AlertHdlrDbCls();
                    sCpId = iCpId.ToString();
                    // Per-cp cut that the final total grade must reach for the report to count as
                    // valid.
                    pInfo.AbnormalActivitySensitivity = objDB.GetDecimalAsDouble("[CpUsrTbl]", "[AbnormalActivitySensitivity]", "[iCpId]=" + sCpId);
                    // Starting at 0 makes the first rule with a non-zero group id open a new group
                    // without flushing anything.
                    iCurRuleSet = 0;
                    foreach (ActvtReportRules pRule in pRuleParmsList)
                    {
                        // Check whether we have a new group
                        if (pRule.iGroupId != iCurRuleSet)
                        {
                            // Populate and validate group content
                            if (iCurRuleSet > 0)
                            {
                                // Acts as a sticky OR: once any closed group is valid, the report
                                // stays valid here. The grade test near the end replaces this
                                // value whenever alerts were counted.
                                pInfo.bValid = (!pInfo.bValid) ? pCurGroup.bValid : pInfo.bValid;
                                if (pCurGroup.bValid)
                                {
                                    // The group is added before formatting, so pRepGrp.Count is
                                    // the 1-based position of this group among emitted groups.
                                    pInfo.pRepGrp.Add(pCurGroup);

                                    // Appends an AlertInfo entry for each member that has outcome
                                    // text, in rule sequence order.
                                    for (int j = 0; j < pCurGroup.pInfGroup.Count; j++)
                                    {
                                        if (!String.IsNullOrEmpty(pCurGroup.pInfGroup[j].sReportRuleInf))
                                        {
                                            pInfo.sAlrtInf += FormatAlertString(pCurGroup.pInfGroup[j], pInfo.pRepGrp.Count);
                                        }
                                        
                                        // For a group marked unconditional, the loop stops after
                                        // its first member, so at most that one entry reaches
                                        // sAlrtInf. All members still stay in pInfGroup.
                                        if (pCurGroup.bUnExpctdNoData)
                                        {
                                            // Remember this alert instance as an important data group alert
                                            pCurGroup.bUnExpctdNoData = false;
                                            break;
                                        }
                                    }
                                }
                            }

                            // Create a new group
                            pCurGroup = new ActvtInfGroup();
                            // A fresh group starts with an empty member list. Its flags are then
                            // raised only by the OR updates made when members are added.
                            pCurGroup.pInfGroup = new List<ActvtAlrtInf>();
                        }
                        
                        // The overlap condition built next reads the hour prefix of each period
                        // bound. When the start hour is greater than the end hour (for example
                        // 22:00:00 to 06:00:00), the period wraps midnight: it matches rows ending
                        // between 00:00:00 and the end time, or rows whose own start hour is
                        // greater than their end hour. Otherwise it matches rows that start
                        // inside, end inside, or span the period. Times compare correctly as
                        // zero-padded style-108 strings. A malformed time makes int.Parse throw,
                        // which ends the loop through the catch below.
                        iCurRuleSet = pRule.iGroupId;

                        // Compose overlap condition with the hours we're checking
                        sCond = ((int.Parse(pRule.sStartTime.Substring(0, 2)) > int.Parse(pRule.sEndTime.Substring(0, 2))) ? "( ( convert(varchar, [EndTime], 108) >='" + NIGHT_CROSS1 + "' AND convert(varchar, [EndTime], 108) <='" + pRule.sEndTime + "') OR ( ( DATEPART(hour,[StartTime]) > DATEPART(hour,[EndTime] ) ) ) )" : "( ( convert(varchar, [StartTime], 108) >='" + pRule.sStartTime + "' AND convert(varchar, [StartTime], 108) <='" + pRule.sEndTime + "') OR ( convert(varchar, [EndTime], 108) >='" + pRule.sStartTime + "' AND convert(varchar, [EndTime], 108) <='" + pRule.sEndTime + "') OR ( DATEPART(DAY,[StartTime] )= DATEPART(DAY,[EndTime] )  AND '" + pRule.sStartTime + "' >= convert(varchar, [StartTime], 108) AND '" + pRule.sEndTime + "' <= convert(varchar, [EndTime], 108) OR ( DATEPART(DAY,[StartTime] ) != DATEPART(DAY,[EndTime] )  AND '" + pRule.sEndTime + "' <= convert(varchar, [EndTime], 108) ) ) ) ") +
                            ((int.Parse(pRule.sEndTime.Substring(0, 2)) <= HOUR_12) ? ("AND convert(varchar, [EndTime], 103)='" + sDate + "'") : ("AND convert(varchar, [StartTime], 103)='" + sDate + "'"));

                        // Default table by analysis type. Several cases below replace it with a
                        // fixed table or a derived table.
                        sTblJoin = ((pRule.iAnalysisTypeId == ACTION_ID) ? ("[ActionTbl]") : ("[ClusterTbl]"));
                        // Reset for each rule so values from the previous rule cannot leak into
                        // this one. A rule type that matches no case leaves bIsAlert false and is
                        // skipped without a query.
                        sClcCond = "";
                        sVal = "";
                        bIsAlert = false;
                        bIsGrpAlrt = false;
                        bIsRuleUnconditional = false;

                        // Compose the query to compute the parameter for the GUI rule
                        switch (pRule.sRuleType.Trim())
                        { 
                            case "Duration":
                                // sActvtType holds the device id as text, so it is compared with
                                // the constant's string form.
                                if (pRule.sActvtType == FRIDGE_TYPE.ToString())
                                {
                                    sClcCond = "iParam";
                                    // Derived table with one value per day. A day whose summed
                                    // device duration reaches the minimum uses that sum. A day
                                    // whose sum is at least 1 but below the minimum falls back to
                                    // the longest single [ActionTbl] row of device 7 that day, if
                                    // that row reaches the minimum.
                                    sTblJoin = "( " +
                                        "SELECT convert(varchar, [StartTime], 103) AS dDt " + 
                                        " , SUM([Duration]) AS iParam " + 
                                        " FROM " + sTblJoin + " WHERE " + 
                                        "[iCpId]=" + sCpId + " AND " + 
                                        "[iDevId]=" + pRule.sActvtType + " AND " + 
                                        sCond + " " +
                                        "GROUP BY convert(varchar, [StartTime], 103) " +
                                        "HAVING SUM([Duration]) >=" + pRule.iMinDuration + 
                                        " UNION " + 
                                        " SELECT convert(varchar, [StartTime], 103) AS dDt " + 
                                        " , MAX([Duration]) AS iParam " + 
                                        " FROM [ActionTbl] WHERE convert(varchar, [StartTime], 103) IN " +
                                        "   (" + 
                                        "       SELECT convert(varchar, [StartTime], 103) AS dDt " + 
                                        "       FROM " + sTblJoin + "" +
                                        "      WHERE [iCpId]=" + sCpId + " AND " + 
                                        "      [iDevId]=" + pRule.sActvtType + 
                                        "      AND " + sCond + "" +
                                        "      GROUP BY convert(varchar, [StartTime], 103)" +
                                        "      HAVING SUM([Duration]) >= 1 AND SUM([Duration]) <" + pRule.iMinDuration + "" +
                                        "  ) AND " + 
                                        "[iCpId]=" + sCpId + " AND " +
                                        "[iDevId]=7 AND " + 
                                        sCond + " " +
                                        "GROUP BY convert(varchar, [StartTime], 103) " +
                                        "HAVING MAX([Duration]) >=" + pRule.iMinDuration + 
                                        ")" +
                                        "AS derivedtbl_MealWa";
                                    // Left empty because the derived table already filters by cp,
                                    // device, period and minimum duration.
                                    sVal = "";
                                    bIsAlert = true;
                                }
                                else
                                {
                                    // test for combined
                                    if (IsCombined(sCpId) && pRule.sActvtType == BATHROOM_TYPE.ToString())
                                    {
                                        // 5 = BATH_SENSOR
                                        sClcCond = "CAST(SUM(warperQuery.BathDuration) AS FLOAT )";
                                        // For each combined cluster (device 20) longer than the
                                        // BATHROOM_COMBINED minimum, BathDuration is its duration
                                        // minus the durations of restroom clusters (device 4, at
                                        // or above the TOILET_ROOM_SENSOR minimum) that start
                                        // strictly inside it. ISNULL gives 0 when there are none.
                                        // Example: a combined cluster of 30 containing restroom
                                        // clusters of 5 and 3 gives 22.
                                        sTblJoin = "(" +
                                            "    SELECT [iDevId]" +
                                            "          ,[StartTime]" +
                                            "          ,[EndTime]" +
                                            "          ,[Duration]  AS CombinedDuration" +
                                            "          ,[Duration] -" +
                                            "          ISNULL" +
                                            "          (" +
                                            "                (" +
                                            "                     SELECT SUM([Duration])" +
                                            "                     FROM [ClusterTbl] AS SecQuery" +
                                            "                     WHERE SecQuery.[StartTime] > mainQuery.[StartTime] AND" +
                                            "                     SecQuery.[StartTime] < mainQuery.[EndTime] AND [iCpId]=" + sCpId + " AND" +
                                            "                     [iDevId]=" + RESTROOM_TYPE.ToString() + " AND [Duration]>=" + this.GetMinDuration("TOILET_ROOM_SENSOR", sCpId) +
                                            "                )" +
                                            "             ,0 )" +
                                            "             AS  BathDuration" +
                                            "      FROM [ClusterTbl] AS mainQuery" +
                                            "      WHERE [iCpId]=" + sCpId + " AND  [iDevId]=" + COMBINED_ACTVT_BASE.ToString() + " AND [Duration]>" + this.GetMinDuration("BATHROOM_COMBINED", sCpId) +
                                            " ) AS warperQuery ";
                                        // The bath part must reach the rule minimum. sCond applies
                                        // because the derived table exposes [StartTime] and
                                        // [EndTime].
                                        sVal = "warperQuery.BathDuration >=" + pRule.iMinDuration + " AND " + sCond;
                                    }
                                    else
                                    {
                                        // Total duration of the device's qualifying rows in the
                                        // period, as a float so the threshold comparisons are not
                                        // done on integers.
                                        sClcCond = "CAST(SUM([Duration]) AS FLOAT )";
                                        sVal = "[iCpId]=" + sCpId + " AND [iDevId]=" + pRule.sActvtType + " AND [Duration]>=" + pRule.iMinDuration + " AND " + sCond;
                                    }
                                    bIsAlert = true;
                                }
                                break;
                            case "Interruptions":
                                // SIGNAL INTERUPTED COMPARED TO BASELINE 
                                sClcCond = (pRule.iAnalysisTypeId == ACTION_ID) ? ("CAST(SUM([iNumOfActvt]) AS FLOAT )") : ("CAST(SUM([ActvtCount]) AS FLOAT )");
                                sVal = "[iCpId]=" + sCpId + " AND [iDevId]=" + pRule.sActvtType + " AND [Duration]>=" + pRule.iMinDuration + " AND " + sCond;
                                bIsAlert = true;
                                break;
                            case "Significant interruptions":
                                {
                                    // Counts qualifying actions minus one, that is the gaps
                                    // between them: 4 actions give 3. A period with no action
                                    // gives -1 from SQL.
                                    sTblJoin = "[ActionTbl]";
                                    sClcCond = "((CAST( COUNT(*)  AS FLOAT )) - 1)";
                                    sVal = "[iCpId]=" + sCpId + " AND [iDevId]=" + pRule.sActvtType + " AND [Duration]>=" + pRule.iMinDuration + " AND " + sCond;
                                    bIsAlert = true;
                                }
                                break;
                            case "End time":
                                // Latest end time as fractional hours, for example 21:30 becomes
                                // 21.5. The "Time" units case below turns it back into HH:mm:ss.
                                sClcCond = "MAX( CAST( DATEPART(hour,[EndTime] ) as FLOAT) + ( CAST( ( DATEPART(MINUTE,[EndTime] )/60.0 ) as FLOAT ) ) )";
                                sVal = "[iCpId]=" + sCpId + " AND [iDevId]=" + pRule.sActvtType + " AND [Duration]>=" + pRule.iMinDuration + " AND " + sCond + "";
                                bIsAlert = true;
                                break;
                            case "Start time":
                                // Night-crossing period, detected by the same hour-prefix test
                                // used for sCond.
                                if (int.Parse(pRule.sStartTime.Substring(0, 2)) > int.Parse(pRule.sEndTime.Substring(0, 2)) /*night crossing*/)
                                {
                                    sClcCond = "iParam";
                                    // The first part takes starts in the evening part of the
                                    // period (or rows crossing midnight) whose end falls on sDate,
                                    // keyed by the next day's date, with the earliest start as
                                    // fractional hours. The second part covers dates with no
                                    // evening row, using the earliest start between 00:00:00 and
                                    // the period end plus 24. So 01:15 becomes 25.25 and still
                                    // sorts after an evening start such as 23.0.
                                    sTblJoin = "" +
                            "(" +
                               "  SELECT convert(varchar, DATEADD( DAY , 1 , [StartTime] ), 103) AS dDt  , MIN( CAST( DATEPART(hour,[StartTime] ) as FLOAT) + ( CAST( ( DATEPART(MINUTE,[StartTime] )/60.0 ) as FLOAT ) ) ) AS iParam " +
                            "   FROM " + sTblJoin + "" +
                            "  WHERE [iCpId]=" + sCpId + " AND [iDevId]=" + pRule.sActvtType + " " +
                            "  AND [Duration]>=" + pRule.iMinDuration + " AND ( ( convert(varchar, [StartTime], 108) >='" + pRule.sStartTime + "' AND " +
                            "  convert(varchar, [StartTime], 108) <= '" + NIGHT_CROSS2 + "') OR ( convert(varchar, [StartTime], 108) > " +
                            "  convert(varchar, [EndTime], 108) )) AND  convert(varchar, [EndTime], 103)='" + sDate + "' GROUP BY convert(varchar, DATEADD( DAY , 1 , [StartTime] ), 103) " +
                            " " +
                            " UNION " +
                            " " +
                            " SELECT convert(varchar, [StartTime], 103) AS dDt  , 24 + " +
                            "  MIN( CAST( DATEPART(hour,[StartTime] ) as FLOAT) + ( CAST( ( DATEPART(MINUTE,[StartTime] )/60.0 ) as FLOAT ) ) ) AS iParam" +
                            " FROM " + sTblJoin + " WHERE convert(varchar, [StartTime], 103) NOT IN  " +
                            "  (" +
                            "       SELECT convert(varchar, DATEADD( DAY , 1 , [StartTime] ), 103) AS dDt " +
                            "       FROM " + sTblJoin + "" +
                            "      WHERE [iCpId]=" + sCpId + " AND [iDevId]=" + pRule.sActvtType + " " +
                            "      AND [Duration]>=" + pRule.iMinDuration + " AND ( ( convert(varchar, [StartTime], 108) >='" + pRule.sStartTime + "' AND " +
                            "      convert(varchar, [StartTime], 108) <= '" + NIGHT_CROSS2 + "') OR " +
                            "      ( convert(varchar, [StartTime], 108) >  convert(varchar, [EndTime], 108) ) ) AND " +
                            "       convert(varchar, [EndTime], 103)='" + sDate + "'" +
                            "      GROUP BY convert(varchar, DATEADD( DAY , 1 , [StartTime] ), 103) " +
                            "  ) AND [iCpId]=" + sCpId + " AND [iDevId]=" + pRule.sActvtType + " " +
                            "  AND [Duration]>=" + pRule.iMinDuration + " AND ( ( convert(varchar, [StartTime], 108) >= '" + NIGHT_CROSS1 + "' AND convert(varchar, [StartTime], 108) <='" + pRule.sEndTime + "') ) " +
                            "  AND convert(varchar, [EndTime], 103)='" + sDate + "' GROUP BY convert(varchar, [StartTime], 103)" +
                            ")" +
                            "AS derivedtbl_Strt";
                                    // Left empty because both parts of the derived table already
                                    // carry every filter.
                                    sVal = "";
                                }
                                else
                                {
                                    // Earliest start in the period as fractional hours, for
                                    // example 07:45 becomes 7.75.
                                    sClcCond = "MIN( CAST( DATEPART(hour,[StartTime] ) as FLOAT) + ( CAST( ( DATEPART(MINUTE,[StartTime] )/60.0 ) as FLOAT ) ) )";
                                    sVal = "[iCpId]=" + sCpId + " AND [iDevId]=" + pRule.sActvtType + " AND [Duration]>=" + pRule.iMinDuration + " AND " + sCond;
                                }
                                bIsAlert = true;
                                break;
                            case "Count":
                            case "Expected":
                            case "Unexpected":
                                // Number of qualifying rows. For a combined bathroom this is the
                                // number of combined clusters whose bath part reaches the minimum.
                                sClcCond = "COUNT(*)";
                                if (IsCombined(sCpId) && pRule.sActvtType == BATHROOM_TYPE.ToString())
                                {
                                    // 5 = BATH_SENSOR
                                    sTblJoin = "(" +
                                            "    SELECT [iDevId]" +
                                            "          ,[StartTime]" +
                                            "          ,[EndTime]" +
                                            "          ,[Duration]  AS CombinedDuration" +
                                            "          ,[Duration] -" +
                                            "          ISNULL" +
                                            "          (" +
                                            "                (" +
                                            "                     SELECT SUM([Duration])" +
                                            "                     FROM [ClusterTbl] AS SecQuery" +
                                            "                     WHERE SecQuery.[StartTime] > mainQuery.[StartTime] AND" +
                                            "                     SecQuery.[StartTime] < mainQuery.[EndTime] AND [iCpId]=" + sCpId + " AND" +
                                            "                     [iDevId]=" + RESTROOM_TYPE.ToString() + " AND [Duration]>=" + this.GetMinDuration("TOILET_ROOM_SENSOR", sCpId) +
                                            "                )" +
                                            "             ,0 )" +
                                            "             AS  BathDuration" +
                                            "      FROM [ClusterTbl] AS mainQuery" +
                                            "      WHERE [iCpId]=" + sCpId + " AND  [iDevId]=" + COMBINED_ACTVT_BASE.ToString() + " AND [Duration]>" + this.GetMinDuration("BATHROOM_COMBINED", sCpId) +
                                            " ) AS warperQuery ";
                                    sVal = "warperQuery.BathDuration >=" + pRule.iMinDuration + " AND " + sCond;
                                }
                                else
                                {
                                    sVal = "[iCpId]=" + sCpId + " AND [iDevId]=" + pRule.sActvtType + " AND [Duration]>=" + pRule.iMinDuration + " AND " + sCond + "";
                                }
                                bIsAlert = true;
                                break;
                            case "Expected Signal default config":
                            case "Expected Signal":
                            case "Unexpected Signal":
                                // Signal rules count raw actions of the device in the period, with
                                // no duration filter, always from [ActionTbl].
                                sTblJoin = "[ActionTbl]";
                                sClcCond = "COUNT(*)";
                                sVal = "[iCpId]=" + sCpId + " AND [iDevId]=" + pRule.sActvtType + " AND " + sCond + "";
                                bIsAlert = true;
                                break;
                            case "Mobility":
                                // Counts all actions of the cp in the period, whatever the device.
                                sTblJoin = "[ActionTbl]";
                                sClcCond = "COUNT([iActionId])";
                                sVal = "[iCpId]=" + sCpId + " AND " + sCond + "";
                                bIsAlert = true;
                                break;
                        }

                        if (bIsAlert)
                        {
                            ActvtAlrtInf pInf = new ActvtAlrtInf();

                            // Runs the composed aggregate. The result comes back as text and is
                            // parsed as a double further on.
                            pInf.sReportRuleVal = objDB.GetItem(sTblJoin, sClcCond, sVal);
                            pInf.sReportRuleDt = sDate;
                            pInf.sReportRuleLbl = pRule.sRuleLbl.Trim();
                            pInf.sReportPriodLbl = pRule.sRulePriodLbl.Trim();
                            pInf.iReportRuleId = pRule.iRuleId;
                            // Maps an empty or "-1" result to "0". This lets the "0" tests below
                            // read it as no activity and keeps double.Parse from failing on an
                            // empty string.
                            pInf.sReportRuleVal = ((pInf.sReportRuleVal == "") || (pInf.sReportRuleVal == "-1")) ? "0" : pInf.sReportRuleVal;
                            pInf.sReportPriodHrs = pRule.sStartTime + "-" + pRule.sEndTime;
                            pInf.iReportRuleGrd = pRule.iGrade;
                            pInf.sReportActvtLbl = pRule.sActvtLblType;

                            // Per-cp, per-rule statistics. Ordinals 0 and 1 are the probability
                            // and average. Ordinals 3 and 4 (mid and high) are used as offsets
                            // from the average.
                            objReader = objDB.SelectData("[ActvtLogicThresholdTbl]", "[dProbability],[dAverage],[ThresholdLow],[ThresholdMid],[ThresholdHigh]", "[iCpId]=" + sCpId + " AND [iReportSetId]=" + pRule.iRuleId);
                            // Without a statistics row the rule gets no outcome text and is
                            // dropped at the empty-text check below.
                            if (objReader != null)
                            {
                                if (objReader.Read())
                                {
                                    // GetDouble requires float columns holding non-null values. A
                                    // cast failure ends the whole report through the catch and
                                    // returns what was built so far.
                                    dProb = objReader.GetDouble(0);
                                    dAvg = objReader.GetDouble(1);

                                    switch (pRule.sRuleType.Trim())
                                    {
                                        case "Unexpected Signal": // unexpected signal
                                        case "Unexpected": // unexpected
                                            // Fires only when an event that is rarely seen
                                            // (probability below 0.07) did occur. The template is
                                            // filled with the probability to two decimals, for
                                            // example 0.05 gives "5.00%".
                                            if ((dProb < TH_LW_PROBLT) && (pInf.sReportRuleVal != "0"))
                                            {
                                                pInf.sReportRuleInf = pRule.sRuleTxtNoActvt.ToADLStr();
                                                pInf.sReportRuleInf = pInf.sReportRuleInf.ToADLStr((dProb * 100).ToString("0.00") + "%");
                                                // Set outright to the top value grade rather than
                                                // compared with the current maximum. Because the
                                                // value is already the top, the result is the same.
                                                pInfo.dMaxValGrd = VAL_LVL_MX;
                                                bIsGrpAlrt = true;
                                                pInf.sSvrt = "ko";
                                            }
                                            break;
                                        case "Expected Signal default config": // Expected signal default config
                                        case "Expected Signal": // Expected signal
                                        case "Expected": // expected
                                            // Fires only when a usually present event (probability
                                            // above 0.93) is absent. The text shows the chance of
                                            // absence to one decimal, for example 0.96 gives
                                            // "4.0%".
                                            if ((dProb > TH_HGH_PROBLT) && (pInf.sReportRuleVal == "0"))
                                            {
                                                pInf.sReportRuleInf = pRule.sRuleTxtNoActvt.ToADLStr();
                                                pInf.sReportRuleInf = pInf.sReportRuleInf.ToADLStr(((1 - dProb) * 100).ToString("0.0") + "%");
                                                pInfo.dMaxValGrd = VAL_LVL_MX;
                                                bIsRuleUnconditional = true;
                                                bIsGrpAlrt = true;
                                                pInf.sSvrt = "ko";
                                            }
                                            break;
                                        default:
                                            // all other rules are asymetric thresholded
                                            if (((pRule.iRuleThType != 2) && (dProb > TH_MIN_PROBLT_LOW)) ||
                                                ((pRule.iRuleThType == 2) && (dProb > TH_MIN_PROBLT_HIGH)))
                                            {
                                                // Types 1, 2 and 3 test low only, high only, or both
                                                // directions. The average is shifted by the mid
                                                // offset for "warn" and by the high offset for "ko".
                                                switch (pRule.iRuleThType)
                                                {
                                                    case 1: // low limit threshold rule
                                                        // Checks run in order: zero, below average minus
                                                        // high, below average minus mid. With average 10,
                                                        // mid 2 and high 5: 0 is no activity, 4 is very low,
                                                        // 7 is low and 9 is normal.
                                                        pInf.sReportRuleInf = ((double.Parse(pInf.sReportRuleVal) == 0) ? (pRule.sRuleTxtNoActvt.ToADLStr()) : ((double.Parse(pInf.sReportRuleVal) < (dAvg - objReader.GetDouble(4))) ? (pRule.sRuleTxtVryLow.ToADLStr()) : ((double.Parse(pInf.sReportRuleVal) < (dAvg - objReader.GetDouble(3))) ? (pRule.sRuleTxtLow.ToADLStr()) : (pRule.sRuleTxtNormal.ToADLStr()))));
                                                        pInf.sSvrt = ((double.Parse(pInf.sReportRuleVal) == 0) ? "ko" : ((double.Parse(pInf.sReportRuleVal) < (dAvg - objReader.GetDouble(4))) ? "ko" : ((double.Parse(pInf.sReportRuleVal) < (dAvg - objReader.GetDouble(3))) ? "warn" : "ok")));
                                                        break;
                                                    case 2: // upper limit threshold rule
                                                        // With average 10, mid 2 and high 5: 16 is very high
                                                        // ("ko"), 13 is high ("warn") and 11 is normal
                                                        // ("ok").
                                                        pInf.sReportRuleInf = ((double.Parse(pInf.sReportRuleVal) > (dAvg + objReader.GetDouble(4))) ? (pRule.sRuleTxtVryHigh.ToADLStr()) : ((double.Parse(pInf.sReportRuleVal) > (dAvg + objReader.GetDouble(3))) ? (pRule.sRuleTxtHigh.ToADLStr()) : (pRule.sRuleTxtNormal.ToADLStr())));
                                                        pInf.sSvrt = ((double.Parse(pInf.sReportRuleVal) > (dAvg + objReader.GetDouble(4))) ? ("ko") : ((double.Parse(pInf.sReportRuleVal) > (dAvg + objReader.GetDouble(3))) ? ("warn") : ("ok")));
                                                        break;
                                                    case 3: // alert in both directions of limit threshold rule
                                                        // High checks come before the zero and low checks,
                                                        // so with average 10, mid 2 and high 5: 16 is very
                                                        // high, 13 is high, 0 is no activity, 4 is very low
                                                        // and 7 is low.
                                                        pInf.sReportRuleInf = ((double.Parse(pInf.sReportRuleVal) > (dAvg + objReader.GetDouble(4))) ? (pRule.sRuleTxtVryHigh.ToADLStr()) : ((double.Parse(pInf.sReportRuleVal) > (dAvg + objReader.GetDouble(3))) ? (pRule.sRuleTxtHigh.ToADLStr()) : ((double.Parse(pInf.sReportRuleVal) == 0) ? (pRule.sRuleTxtNoActvt.ToADLStr()) : ((double.Parse(pInf.sReportRuleVal) < (dAvg - objReader.GetDouble(4))) ? (pRule.sRuleTxtVryLow.ToADLStr()) : ((double.Parse(pInf.sReportRuleVal) < (dAvg - objReader.GetDouble(3))) ? (pRule.sRuleTxtLow.ToADLStr()) : (pRule.sRuleTxtNormal.ToADLStr()))))));
                                                        pInf.sSvrt = ((double.Parse(pInf.sReportRuleVal) > (dAvg + objReader.GetDouble(4))) ? ("ko") : ((double.Parse(pInf.sReportRuleVal) > (dAvg + objReader.GetDouble(3))) ? ("warn") : ((double.Parse(pInf.sReportRuleVal) == 0) ? ("ko") : ((double.Parse(pInf.sReportRuleVal) < (dAvg - objReader.GetDouble(4))) ? ("ko") : ((double.Parse(pInf.sReportRuleVal) < (dAvg - objReader.GetDouble(3))) ? ("warn") : ("ok"))))));
                                                        break;
                                                }
                                                // Maps the severity to a value grade of 10, 8 or 0.
                                                // dMaxValGrd keeps the maximum over the whole
                                                // report, not per group.
                                                int iVal = ((pInf.sSvrt == "ko") ? VAL_LVL_MX : ((pInf.sSvrt == "warn") ? (VAL_LVL_MID) : (0)));
                                                pInfo.dMaxValGrd = (pInfo.dMaxValGrd < iVal) ? (iVal) : (pInfo.dMaxValGrd);
                                                // Any outcome other than the normal text marks the
                                                // group alert. The match is a substring test on the
                                                // template text, done before values are inserted.
                                                bIsGrpAlrt = ((!pInf.sReportRuleInf.Contains(pRule.sRuleTxtNormal)) ? (true) : (bIsGrpAlrt));
                                                // A no-activity outcome marks the rule
                                                // unconditional, which limits its group's output to
                                                // one entry when the group closes inside the loop.
                                                bIsRuleUnconditional = ((pInf.sReportRuleInf.Contains(pRule.sRuleTxtNoActvt)) ? (true) : (bIsRuleUnconditional));

                                                // No-activity text shows the chance of absence
                                                // instead of the measured value: probability 0.8
                                                // gives "20.0%".
                                                if (pInf.sReportRuleInf.Contains(pRule.sRuleTxtNoActvt))
                                                {
                                                    // Handle no activity cases with probability
                                                    pInf.sReportRuleInf = pInf.sReportRuleInf.ToADLStr(((1 - dProb) * 100).ToString("0.0") + "%");
                                                }
                                                else
                                                {
                                                    // Handle special group formatting rules
                                                    switch (pRule.sRuleUnits.Trim())
                                                    {
                                                        case "Time":
                                                            {
                                                                // Fractional hours become HH:mm:ss, wrapping past
                                                                // 24. For example 25.25 gives 01:15:00. Minutes are
                                                                // truncated, so 21.999 gives 21:59:00.
                                                                double dRes = double.Parse(pInf.sReportRuleVal);
                                                                double dFrc = dRes - (int)dRes;

                                                                dRes = (int)(dRes % 24);
                                                                dFrc *= 60;

                                                                DateTime pDat = new DateTime(1, 1, 1, (int)dRes, (int)dFrc, 0);

                                                                pInf.sReportRuleVal = string.Format("{0:HH:mm:ss}", pDat);
                                                            }
                                                            break;
                                                        case "Hours":
                                                            {
                                                                // Divides by 60 and keeps two decimals: 90 gives
                                                                // "1.50".
                                                                double dRes = double.Parse(pInf.sReportRuleVal) / 60.0;
                                                                pInf.sReportRuleVal = dRes.ToString("0.00");
                                                            }
                                                            break;
                                                        case "Minutes":
                                                            {
                                                                // Two decimals: 12.345 gives "12.35".
                                                                double dRes = double.Parse(pInf.sReportRuleVal);
                                                                pInf.sReportRuleVal = dRes.ToString("0.00");
                                                            }
                                                            break;
                                                        case "Int":
                                                            {
                                                                // Truncates toward zero: "3.7" gives "3". Units with
                                                                // no matching case keep the raw value.
                                                                int iRes = (int)(double.Parse(pInf.sReportRuleVal));
                                                                pInf.sReportRuleVal = iRes.ToString();
                                                            }
                                                            break;
                                                    }

                                                    // The formatted value, not the raw one, is inserted
                                                    // into the text, and it also replaces sReportRuleVal
                                                    // for output.
                                                    pInf.sReportRuleInf = pInf.sReportRuleInf.ToADLStr(pInf.sReportRuleVal);
                                                }
                                            }
                                            break;
                                    }
                                }

                                // Closed for each rule so the shared connection is free for the
                                // next rule's queries.
                                objReader.Close();
                            }

                            // Suppress empty keys
                            if ((pInf.sReportRuleInf != "") && (pInf.sReportRuleInf != null))
                            {
                                // Add to currnet group set and evaluate group alert flag
                                pCurGroup.pInfGroup.Add(pInf);
                                // Both group flags act as sticky ORs across the group's members.
                                pCurGroup.bValid = (!pCurGroup.bValid) ? (bIsGrpAlrt) : (pCurGroup.bValid);
                                pCurGroup.bUnExpctdNoData = (!pCurGroup.bUnExpctdNoData) ? (bIsRuleUnconditional) : (pCurGroup.bUnExpctdNoData);

                                // Add alert class as grade
                                if (bIsGrpAlrt)
                                {
                                    // Only alerting rules are counted. Their grades are summed for
                                    // the average and the largest is kept for the weighted total.
                                    ++pInfo.iAlrtCount;
                                    pInfo.dAvgGrd += pRule.iGrade;
                                    pInfo.iMaxRulGrd = (pInfo.iMaxRulGrd < pRule.iGrade) ? (pRule.iGrade) : (pInfo.iMaxRulGrd);
                                }
                            }
                        }
                    }

                    // The last group is never closed inside the loop because no later group change
                    // occurs, so it is flushed here.
                    if ((pCurGroup != null) && (pCurGroup.bValid))
                    {
                        pInfo.pRepGrp.Add(pCurGroup);

                        // Every member with text is written here. The one-entry limit for
                        // unconditional groups inside the loop does not apply.
                        for (int j = 0; j < pCurGroup.pInfGroup.Count; j++)
                        {
                            if (!String.IsNullOrEmpty(pCurGroup.pInfGroup[j].sReportRuleInf))
                            {
                                pInfo.sAlrtInf += FormatAlertString(pCurGroup.pInfGroup[j], pInfo.pRepGrp.Count);
                            }
                        }
                    }
                    
                    // Reports with no alerting rule keep this label and no grade.
                    pInfo.sAlrtSvrt = "LVL_VERY_LOW";

                    if (pInfo.iAlrtCount > 0)
                    {
                        // Aggregate rule grades
                        pInfo.dAvgGrd /= pInfo.iAlrtCount;
                        // Five or more alerts give the full count grade, and fewer scale linearly:
                        // 3 alerts give 3/5*10 = 6.
                        pInfo.iCntRulGrd = (pInfo.iAlrtCount >= REF_CNT) ? (VAL_LVL_MX) : ((pInfo.iAlrtCount / REF_CNT) * VAL_LVL_MX);
                        // Example: 3 alerts, value grade 8, top rule grade 9 gives 6*0.2 + 8*0.3 +
                        // 9*0.5 = 1.2 + 2.4 + 4.5 = 8.1, which is labelled LVL_MED because it is
                        // above 8 but not above 9.
                        pInfo.dTtlGrade = pInfo.dAvgGrd * WGT_AVG + pInfo.iCntRulGrd * WGT_CNT + pInfo.dMaxValGrd * WGT_VAL + pInfo.iMaxRulGrd * WGT_MAX ;
                        // Indicate service level
                        pInfo.sAlrtSvrt = ((pInfo.dTtlGrade > SVRT_HIGH) ? ("LVL_HIGH") : ((pInfo.dTtlGrade > SVRT_MID) ? ("LVL_MED") : ((pInfo.dTtlGrade > SVRT_LOW) ? ("LVL_LOW") : ("LVL_VERY_LOW"))));
                        // Replaces the group-based validity from the loop: the report is valid
                        // only if the total reaches the cp's sensitivity.
                        pInfo.bValid = (pInfo.dTtlGrade >= pInfo.AbnormalActivitySensitivity);
                        if (!pInfo.bValid)
                        {
                            logger.Info("Invalid alert info grade :" + pInfo.dTtlGrade.ToString());
                        }
                        // The summary entry is appended after all AlertInfo entries, in the same
                        // Name=...;Value={...#} layout.
                        pInfo.sAlrtInf += "Name=Summary;Value={dTtlGrade=" + pInfo.dTtlGrade.ToString() + "#}";
                    }

                    // Disposed on success. The catch below does its own cleanup.
                    if (objDB != null)
                        objDB.Dispose();
                }
                catch (Exception ex)
                {
                    // After a failure, pInfo is returned as built so far. Grade and severity
                    // fields may be missing, and a reader left open by the failing rule is closed.
                    logger.Error(ex, "GetInfo");
                    if (objReader != null)
                        objReader.Close();

                    if (objDB != null)
                        objDB.Dispose();
                }

                return pInfo;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// FormatAlertString handles the creation of the resulting format string
        /// </summary>
        /// <param name="inf">The activity information we are about to format</param>
        /// <param name="repGrpCount">The number of the report group the information belongs to</param>
        string FormatAlertString(ActvtAlrtInf inf, int repGrpCount)
        {
            try
            {
                string sAlrtInf = "";
                // Fields are separated by '#' inside braces. Only the two labels pass through
                // ToADLStr. iGroupId is the position of the group among emitted groups, not the
                // configured group id.
                sAlrtInf += "Name=AlertInfo;Value={" +
                            "sReportRuleLbl=" + inf.sReportRuleLbl.ToADLStr() + "#" +
                            "sReportPriodLbl=" + inf.sReportPriodLbl.ToADLStr() + "#" +
                            "sReportPriodHrs=" + inf.sReportPriodHrs + "#" +
                            "sReportRuleVal=" + inf.sReportRuleVal + "#" +
                            "sReportRuleInf=" + inf.sReportRuleInf + "#" +
                            "sReportActvtLbl=" + inf.sReportActvtLbl + "#" +
                            "iGroupId=" + repGrpCount.ToString() + "#" +
                            "sSvrt=" + inf.sSvrt + "}";
                return sAlrtInf;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// IsRuleValid checks whether not at home defined low level threshold has been exceeded in the current rule time period
        /// </summary>
        /// <param name="pAtHm">The not at home boolean array</param>
        /// <param name="iRlStrt">The rule period start hour</param>
        /// <param name="iRlEnd">The rule period end hour</param>
        bool IsRuleValid(List<bool> pAtHm, int iRlStrt, int iRlEnd)
        {
            try
            {
                // Compute not at home in the rule min time period
                // - Remember rule period may cross days...
                double dSum = 0.0;

                // Handle potential day crossing
                iRlStrt = (iRlStrt > iRlEnd) ? (0) : (iRlStrt);
                
                // An hour beyond the end of the mask (for example when GetNotAtHome returned a
                // short list) throws. The catch turns that into false.
                for (int i = iRlStrt; i < iRlEnd; ++i)
                {
                    dSum += ((pAtHm[i]) ? (1) : (0));
                }

                // Means not at home for more than x% of the given period
                return (((double)(iRlEnd - iRlStrt) * AT_HM_VLD_TH <= dSum) ? (true) : (false));
            }
            catch (Exception)
            {
                // if not found - suspect leaving the home at that period
                return false;
            }
        }
        
        /// <summary>
        /// The method returns the hours in which we have not at home notifications
        /// </summary>
        /// <param name="dDate">The date we are interested in</param>
        /// <param name="sCpId">The change point id</param>
        List<bool> GetNotAtHome(DateTime dDate, string sCpId)
        {
            try
            {
                // Fetch all the door open actions in the given date well surrounded by the events for the same hour
                const int DOORIDX=2;

                List<DateTime> pDates = new List<DateTime>();
                List<bool> pNotAtH = new List<bool>();
                AlertHdlrDbCls objDB = null;
                SqlDataReader objReader = null;
                DateTime dCurDate, dStartDt, dDt;
                int iHrStrt, iHrs, iDv;

                try
                {
                    // Compose the begin & end range
                    objDB = new AlertHdlrDbCls();
                    // dCurDate is 23:59:59 of the previous day and dStartDt is midnight of the
                    // next day. Together they bound the day's door events.
                    dCurDate = dDate.Date.AddSeconds(-1);
                    dStartDt = dDate.Date.AddDays(1);

                    // The test period starts from last day
                    dDt = objDB.GetDateTime("[ActvtTbl]", "TOP 1 [DateTime]", "[CpId]=" + sCpId + " AND [ActvtDevId]=" + DOORIDX.ToString() + " AND [DateTime]<'" + String.Format("{0:yyyy-MM-dd HH:mm:ss}", dCurDate) + "' ORDER BY [DateTime] DESC");

                    // Kept only if it is earlier than dCurDate, which discards whatever
                    // GetDateTime returns when no such row exists.
                    if (dDt < dCurDate)
                    {
                        pDates.Add(dDt);
                    }

                    // Load the relevant actions
                    objReader = objDB.SelectData("[ActvtTbl]", "[DateTime]", "[CpId]=" + sCpId + " AND [ActvtDevId]=" + DOORIDX.ToString() + " AND ( [DateTime]>'" + String.Format("{0:yyyy-MM-dd HH:mm:ss}", dCurDate) + "' AND [DateTime]<'" + String.Format("{0:yyyy-MM-dd HH:mm:ss}", dStartDt) + "')", "[DateTime] ASC");
                    if (objReader != null)
                    {
                        while (objReader.Read())
                        {
                            pDates.Add(objReader.GetDateTime(0));
                        }

                        objReader.Close();
                    }

                    // Add also first event after today sample to make sure first/last sample is in the entire day
                    dDt = objDB.GetDateTime("[ActvtTbl]", "TOP 1 [DateTime]", "[CpId]=" + sCpId + " AND [ActvtDevId]=" + DOORIDX.ToString() + " AND [DateTime]>'" + String.Format("{0:yyyy-MM-dd HH:mm:ss}", dStartDt) + "' ORDER BY [DateTime] ASC");
                    // The first door event after the day closes the last interval. When there is
                    // none, the current time is used.
                    pDates.Add((dDt > dStartDt) ? (dDt) : (DateTime.Now));

                    // Loop time partioned by the given action
                    DateTime dPrev = ((pDates.Count > 0) ? (pDates[0]) : (DateTime.Now));

                    for (int i = 1; i < pDates.Count; ++i)
                    {
                        // Number of non-door events strictly between two consecutive door events.
                        iDv = objDB.GetId("[ActvtTbl]", "COUNT(*)", "[CpId]=" + sCpId + " AND [ActvtDevId]!=" + DOORIDX.ToString() + " AND ( [DateTime]>'" + String.Format("{0:yyyy-MM-dd HH:mm:ss}", dPrev) + "' AND [DateTime]<'" + String.Format("{0:yyyy-MM-dd HH:mm:ss}", pDates[i]) + "')");
                        
                        // Avoid another hour estimate in begin date...
                        iHrStrt = ((i == 1) && (dPrev.Day != dDate.Day)) ? (0) : (dPrev.Hour + ((dPrev.Minute > 45) ? (1) : (0)));
                        // The last interval ending on another day stops at 23. Otherwise the end
                        // uses the same minute-45 rounding.
                        iHrs = ((i == (pDates.Count - 1)) && (dDate.Day != pDates[i].Day)) ? (23) : (pDates[i].Hour + ((pDates[i].Minute > 45) ? (1) : (0)));
                        
                        // Add not at home info
                        for (int j = iHrStrt; j < iHrs; ++j)
                        {
                            // Each hour in [start, end) is flagged when the interval had more than
                            // 2 other events. Example: doors at 08:10 and 11:50 with 5 events
                            // between flag hours 8, 9, 10 and 11.
                            pNotAtH.Add((iDv > DOORIDX) ? (true) : (false));  // 1 event might be too small...
                        }

                        // Enforce rule of full day end if needed..
                        if (((i == (pDates.Count - 1))) && (iHrs < 23))
                        {
                            // Pads with unflagged hours so the list reaches 23 entries (hours 0 to
                            // 22). Hour 23 never gets an entry.
                            for (; iHrs < 23; ++iHrs)
                            {
                                pNotAtH.Add(false);
                            }
                        }

                        // The end of this interval becomes the start of the next.
                        dPrev = pDates[i];
                    }

                    if (objDB != null)
                        objDB.Dispose();
                }
                catch (Exception ex)
                {
                    // The list built so far is returned. A short list makes IsRuleValid fail for
                    // periods beyond its end.
                    logger.Error(ex, "GetNotAtHome");
                    // We can do nothing..
                    if (objReader != null)
                        objReader.Close();
                    
                    if (objDB != null)
                        objDB.Dispose();
                }

                return pNotAtH;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// GetReportRules loads the relevant report rules
        /// </summary>
        List<ActvtReportRules> GetReportRules(DateTime dDate, int iCpId)
        {
            try
            {
                // Pick all report rules assigned for the given change point
                List<ActvtReportRules> pRules = new List<ActvtReportRules>();
                // The hourly mask is computed once and reused for every rule row read below.
                List<bool> pAtHm = GetNotAtHome(dDate, iCpId.ToString());
                SqlDataReader objReader = null;
                AlertHdlrDbCls objDB = null;
                bool bVal, bPrd, bUncnd;
                ActvtReportRules pTemp;

                try
                {
                    objDB = new AlertHdlrDbCls();
                    // Reads 20 columns by ordinal for this cp's active rule set. Only periods that
                    // have already ended by dDate's time of day are included. Results are ordered
                    // by group and then sequence, which GetInfo's group handling depends on.
                    objReader = objDB.SelectData("CpUsrTbl INNER JOIN ActvtLogicTbl ON CpUsrTbl.ActvtLogicTbl_iSetId = ActvtLogicTbl.iSetId INNER JOIN ReportRulesTbl INNER JOIN RulePeriodTbl ON ReportRulesTbl.iRulePeriodId = RulePeriodTbl.iRulePeriodId INNER JOIN RuleTbl ON ReportRulesTbl.iRuleId = RuleTbl.iRuleId ON ActvtLogicTbl.iSubSetId = ReportRulesTbl.iActvtSubSetId INNER JOIN ActvtDevTbl ON ActvtLogicTbl.iDevId = ActvtDevTbl.ActivityDevId", "ReportRulesTbl.iReportSetId, ActvtLogicTbl.iDevId, ActvtLogicTbl.iMinDuration, ActvtLogicTbl.iAnalysisTypeId, RuleTbl.iRuleName,convert(varchar, RulePeriodTbl.tPriodStartTime, 108),convert(varchar, RulePeriodTbl.tPriodEndTime, 108),ReportRulesTbl.iRuleTxt,RulePeriodTbl.sPriodLbl,ReportRulesTbl.iRuleGroupId,ReportRulesTbl.iGrade,ActvtDevTbl.ActivityDevType,[sRuleTxtLow],[sRuleTxtHigh],[sRuleTxtNoActvt],[sRuleTxtVryLow],[sRuleTxtVryHigh],[sRuleTxtNormal],[iRuleThType],[Units]", "CpUsrTbl.iCpId=" + iCpId.ToString() + " AND ActvtLogicTbl.iReportRulesetId!=0 AND " + 
                        "convert(varchar, RulePeriodTbl.tPriodEndTime, 108) <='" + String.Format("{0:HH:mm:ss}", dDate) + "'", "ReportRulesTbl.iRuleGroupId,ReportRulesTbl.iSequenceId");
                    if (objReader != null)
                    {
                        while (objReader.Read())
                        {
                            // Filter invalid and constrained rules
                            bVal = IsRuleValid(pAtHm, int.Parse(objReader.GetString(5).Substring(0, 2)), int.Parse(objReader.GetString(6).Substring(0, 2)));
                            // Threshold types 2 and 3.
                            bPrd = ((objReader.GetInt32(18) >= 2) && (objReader.GetInt32(18) <= 3)) ? (true) : (false);
                            // Unexpected rule types, which are kept regardless of the presence
                            // mask.
                            bUncnd = ((objReader.GetString(4).Trim() == "Unexpected") || (objReader.GetString(4).Trim() == "Unexpected Signal")) ? (true) : (false);

                            // A rule is kept if it is unexpected, passes the presence check, or is
                            // threshold type 2 or 3. Every other rule needs the presence check.
                            if ((bUncnd) || (bVal) || (bPrd))
                            {
                                // Create genral report rule object
                                pTemp = new ActvtReportRules();

                                pTemp.iRuleId = objReader.GetInt32(0);
                                // Device id and minimum duration are stored as text because
                                // GetInfo splices them into SQL and compares the id with string
                                // constants.
                                pTemp.sActvtType = objReader.GetInt32(1).ToString();
                                pTemp.iMinDuration = objReader.GetInt32(2).ToString();
                                pTemp.iAnalysisTypeId = objReader.GetInt32(3);
                                pTemp.sRuleType = objReader.GetString(4);
                                pTemp.sStartTime = objReader.GetString(5);
                                pTemp.sEndTime = objReader.GetString(6);
                                pTemp.sRuleLbl = objReader.GetString(7);
                                pTemp.sRulePriodLbl = objReader.GetString(8);
                                pTemp.iGroupId = objReader.GetInt32(9);
                                pTemp.iGrade = objReader.GetInt32(10);
                                pTemp.sActvtLblType = objReader.GetString(11);
                                pTemp.sRuleTxtLow = objReader.GetString(12);
                                pTemp.sRuleTxtHigh = objReader.GetString(13);
                                pTemp.sRuleTxtNoActvt = objReader.GetString(14);
                                pTemp.sRuleTxtVryLow = objReader.GetString(15);
                                pTemp.sRuleTxtVryHigh = objReader.GetString(16);
                                pTemp.sRuleTxtNormal = objReader.GetString(17);
                                // A two-way rule kept only because of its type, with the presence
                                // check failing, is reduced to upper-limit testing, so it cannot
                                // report low or missing activity.
                                pTemp.iRuleThType = ((!bVal) && (bPrd) && (objReader.GetInt32(18) == 3)) ? (AT_HM_TH_VAL) : (objReader.GetInt32(18));
                                pTemp.bUnconditionalRule = ((bPrd) || (bUncnd)) ? (true) : (false);
                                pTemp.sRuleUnits = objReader.GetString(19);

                                pRules.Add(pTemp);
                            }
                        }

                        objReader.Close();
                    }

                    if (objDB != null)
                        objDB.Dispose();
                }
                catch (Exception ex)
                {
                    // The rules read before the failure are returned, so the report covers only
                    // those.
                    logger.Error(ex, "GetReportRules");
                    if (objReader != null)
                        objReader.Close();

                    if (objDB != null)
                        objDB.Dispose();
                }

                return pRules;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// GetAlertInfo gather all the the relevant activities in a well defined group data structure
        /// </summary>
        /// <param name="iCpId">The cp id we are handling</param>
        /// <param name="dDate">The date we are interested in</param>
        /// <param name="pActvitReportRules">A reference type to all the relevant rules in the current cp and date</param>
        public ActvtInfReport GetAlertInfo(int iCpId, DateTime dDate, out List<ActvtReportRules> pActvitReportRules)
        {
            try
            {
                // The same list is handed back through the out parameter and passed by ref to
                // GetInfo, which reads it without reassigning it.
                pActvitReportRules = GetReportRules(dDate, iCpId);
                // The date is formatted day/month/year to match the style-103 date strings the
                // queries compare against.
                return GetInfo(iCpId, String.Format("{0:dd/MM/yyyy}", dDate), ref pActvitReportRules);
            }
            catch (Exception)
            {
                throw;
            }
        }
    }
}
