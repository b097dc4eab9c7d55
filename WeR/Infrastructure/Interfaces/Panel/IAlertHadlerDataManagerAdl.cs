/*
 * Data access for storing real-time alerts, with the same AddAlertRtProc parameters as
 * IAlertHandler.
 */
using System;

namespace WeR.Infrastructure.Interfaces.Panel
{
    /// <summary>
    /// Data access for real-time alerts.
    /// </summary>
    public interface IAlertHadlerDataManagerAdl
    {
        /// <summary>
        /// Keeps the panel's UTC time and the server's UTC time apart, with the raw message
        /// alongside.
        /// </summary>
        void AddAlertRtProc(int iCpId, int iDevId, DateTime dTime, DateTime dLogTime, string iType, int? iParam1, int? iParam2, int? iParam3, int? iParam4, int? iParam5, int iState, string originalMsg, DateTime panelUtcTime, DateTime serverUtcTime);
    }
}
