/*
 * Passes one alert, with its panel and device ids, its local and UTC times, its type, up to five
 * optional parameters, its state and the raw message text, to the AddAlertRtProc stored procedure.
 * Each argument is bound to a parameter of the same name, and null optional parameters are passed
 * as null.
 */
using System;
using System.Data;
using WeR.Infrastructure.Interfaces.Panel;

namespace WeR.DataAccess
{
    public class AlertHadlerDataManagerAdl : DataAccessBase, IAlertHadlerDataManagerAdl
    {
        public void AddAlertRtProc(int iCpId, int iDevId, DateTime dTime, DateTime dLogTime, string iType, int? iParam1, int? iParam2, int? iParam3, int? iParam4, int? iParam5, int iState, string originalMsg, DateTime panelUtcTime, DateTime serverUtcTime)
        {
            using var connection = OpenConnection();
            var command = CreateCommand(connection, "AddAlertRtProc",
                ("@iCpId", iCpId), ("@iDevId", iDevId), ("@dTime", dTime), ("@dLogTime", dLogTime), ("@iType", iType),
                ("@iParam1", iParam1), ("@iParam2", iParam2), ("@iParam3", iParam3), ("@iParam4", iParam4), ("@iParam5", iParam5),
                ("@iState", iState), ("@originalMsg", originalMsg), ("@panelUtcTime", panelUtcTime), ("@serverUtcTime", serverUtcTime));
            // This makes the command text be taken as a procedure name rather than as SQL. It has
            // to be set before the command executes.
            command.CommandType = CommandType.StoredProcedure;
            command.ExecuteNonQuery();
        }
    }
}
