-- AddAlertRtProc @iCpId, @iDevId, @dTime, @dLogTime, @iType, @iParam1 .. @iParam5, @iState,
-- @originalMsg, @panelUtcTime, @serverUtcTime (AlertHandler via IAlertHadlerDataManagerAdl): stores a
-- real-time alert as the panel reported it.
INSERT INTO AlertRtProcTbl (iCpId, iDevId, dTime, dLogTime, iType, iParam1, iParam2, iParam3, iParam4, iParam5, iState, originalMsg, panelUtcTime, serverUtcTime)
VALUES (@iCpId, @iDevId, @dTime, @dLogTime, @iType, @iParam1, @iParam2, @iParam3, @iParam4, @iParam5, @iState, @originalMsg, @panelUtcTime, @serverUtcTime);
