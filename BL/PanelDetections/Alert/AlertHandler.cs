/*
 * Passes each alert record unchanged to the injected data manager's AddAlertRtProc, including the
 * original message and both the panel and server UTC times, with no checks or transformation.
 */
using System;
using PostSharp.Patterns.Diagnostics;
using WeR.Infrastructure.Interfaces.Panel;

namespace BL.PanelDetections.Alert
{
    public class AlertHandler : IAlertHandler
    {
        private IAlertHadlerDataManagerAdl _dal;
        public AlertHandler(IAlertHadlerDataManagerAdl panelsDataManagerAdl)
        {
            _dal = panelsDataManagerAdl;
        }

        [Log]
        public void AddAlertRtProc(int iCpId, int iDevId, DateTime dTime, DateTime dLogTime, string iType, int? iParam1, int? iParam2, int? iParam3, int? iParam4, int? iParam5, int iState, string originalMsg, DateTime panelUtcTime, DateTime serverUtcTime)
        {
            _dal.AddAlertRtProc(iCpId, iDevId, dTime, dLogTime, iType, iParam1, iParam2, iParam3, iParam4, iParam5, iState, originalMsg, panelUtcTime, serverUtcTime);
        }
    }
}
