-- spIsEventExists @panelAccount, @panelTime, @originalMsg (ParserDbCls.IsEventAlreadyExists, for a
-- panel's EHCP retry): whether an alert of the panel with that account, at that panel UTC time,
-- whose original message is LIKE @originalMsg, is stored already. The answer goes through a BIT
-- column so that it comes back as a bool, as SQL Server's bit does.
CREATE TEMP TABLE IF NOT EXISTS spIsEventExistsResult (IsEventExists BIT);
DELETE FROM spIsEventExistsResult;
INSERT INTO spIsEventExistsResult
SELECT EXISTS (
    SELECT 1
    FROM AlertRtProcTbl INNER JOIN CpTbl ON CpTbl.CpId = AlertRtProcTbl.iCpId
    WHERE CpTbl.Account = @panelAccount
      AND AlertRtProcTbl.panelUtcTime = @panelTime
      AND AlertRtProcTbl.originalMsg LIKE @originalMsg);
SELECT IsEventExists FROM spIsEventExistsResult;
