/*
 * Stores and reads panel data in SQL Server through one connection that the constructor opens and
 * DbClose disposes. Ad hoc SELECT, INSERT and UPDATE helpers build their SQL from string pieces,
 * and most of them use the shared DBCommand field as a scratch command. Activity, alert and EmFit
 * inserts instead reuse parameterized commands that are built on first use and kept until DbClose.
 * Failures are logged and turned into default results (0, null, -1 or false), so callers must
 * check those values rather than catch exceptions.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using LORRITOR.Bumblebee.Events;
using WeR.Infrastructure.Configuration;
using WeR.Infrastructure.EnvironmentVariables;
using WeR.Infrastructure.Logging;
using WeR.Infrastructure.Logging.Entites;

namespace BL.PanelDetections.ParsingMessageConsumer
{
    class ParserDbCls
    {
        /// <summary>
        /// Added to the room id to form the device id when an activity has device id 0, so room 3
        /// becomes 103. It also sets the 100-character size of the EmFit string parameters.
        /// </summary>
        const int NON_ADL_DV_GRP_OFFSET = 100;

        /// <summary>
        /// Opened once in the constructor and shared by every command in the class; DbClose sets it
        /// back to null.
        /// </summary>
        private SqlConnection connection;
        /// <summary>
        /// Built by PrepareActivityCmd and reused by InsertActivity; its parameters are set by
        /// position, so their order must match the order in which they were added.
        /// </summary>
        private SqlCommand PrepCommand;
        private SqlCommand alertCommand;
        /// <summary>
        /// Scratch command shared by the ad hoc query methods; most of them dispose it and set it
        /// to null when they finish.
        /// </summary>
        private SqlCommand DBCommand;
        private SqlCommand EmFitCommand;
        private SqlCommand ProcQueueCommand;

        /// <summary>
        /// Read from the environment-variable configuration provider, falling back to an empty
        /// string when no value is set.
        /// </summary>
        private readonly string CONCT_STR = ConfigurationReaderHandler.Instance.GetValue<string>(EnvironmentVariableTypesEnum.ConnectionString, string.Empty, ConfigurationProviderTypesEnum.EnvironmentVariables);
        static readonly Logger logger = new Logger(typeof(ParserDbCls), WeRLogicalUnit.BL);
        /// <summary>
        /// Static, so the "connected" message is logged once per process, on the first successful
        /// open by any instance.
        /// </summary>
        private static bool isReported = false;
        /// <summary>
        /// An open failure is only logged, so the object still gets built and later calls fail and
        /// are logged inside their own methods.
        /// </summary>
        public ParserDbCls(bool prepared)
        {
            try
            {
                connection = new SqlConnection(CONCT_STR);
                connection.Open();

                if (!isReported)
                {
                    logger.Info("Database connected!!!!!!!!!!!!!!", true);
                    isReported = true;
                }
            }
            catch (Exception e)
            {
                logger.Error(e, "ParserDbCls.Ctor");
            }
        }

        /// <summary>
        /// Returns the first column of the first matching row as an int, or 0 when no row matches,
        /// the value is NULL or the query fails.
        /// </summary>
        public int GetId(string TableName, string ColumnInt, string sCondition)
        {
            int id = 0;
            SqlDataReader rdr = null;
            try
            {
                // A non-empty condition gets a WHERE prefix, so GetId("T", "Id", "CpId=5") runs
                // "Select Id From T where CpId=5"; an empty condition reads the first row of the
                // whole table.
                if (sCondition != "")
                    sCondition = " where " + sCondition;

                DBCommand = connection.CreateCommand();
                DBCommand.CommandText = "Select " + ColumnInt + " From " + TableName + sCondition;
                rdr = DBCommand.ExecuteReader();
                if (rdr.Read())
                {
                    if (!rdr.IsDBNull(0))
                        id = rdr.GetInt32(0);
                }
            }
            catch (Exception e)
            {
                logger.Error(e, "GetId");
            }
            finally
            {
                if (DBCommand != null) { DBCommand.Dispose(); DBCommand = null; }
                if (rdr != null) { rdr.Close(); }
            }
            return id;
        } // GetId

        /// <summary>
        /// Returns null when no row matches, the first column is NULL or the query fails; otherwise
        /// it returns a PanelInfo built from the first column as the panel id.
        /// </summary>
        public PanelInfo GetInfo(string TableName, string ColumnInt, string sCondition)
        {
            PanelInfo info = null;
            int panelId = 0;
            SqlDataReader rdr = null;
            try
            {
                if (sCondition != "")
                    sCondition = " where " + sCondition;

                DBCommand = connection.CreateCommand();
                DBCommand.CommandText = "Select " + ColumnInt + " From " + TableName + sCondition;
                rdr = DBCommand.ExecuteReader();
                if (rdr.Read())
                {
                    if (!rdr.IsDBNull(0))
                    {
                        panelId = rdr.GetInt32(0);
                        try
                        {
                            // The version columns are read by name from the same row, so ColumnInt
                            // must select them along with the id; each value is stored as a string
                            // and parsed to an int.
                            info = new PanelInfo(panelId,
                                int.Parse((string)rdr["MajorSoftwareVersion"]),
                                int.Parse((string)rdr["MinorSoftwareVersion"]),
                                int.Parse((string)rdr["MicroSoftwareVersion"]));
                        }
                        catch (Exception)
                        {
                            // Missing, NULL or non-numeric version columns all fall back to -1 for
                            // every version part, while the panel id is still kept.
                            info = new PanelInfo(panelId, -1, -1, -1);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                logger.Error(e, "GetInfo");
            }
            finally
            {
                if (DBCommand != null) { DBCommand.Dispose(); DBCommand = null; }
                if (rdr != null) { rdr.Close(); }
            }
            return info;
        } // GetInfo

        /// <summary>
        /// Disposes every command that was ever created, then closes and disposes the connection;
        /// an exception at any step is logged and skips the steps after it.
        /// </summary>
        public void DbClose()
        {
            try
            {
                if (PrepCommand != null)
                {
                    PrepCommand.Dispose();
                }
                if (alertCommand != null)
                {
                    alertCommand.Dispose();
                }
                if (DBCommand != null)
                {
                    DBCommand.Dispose();
                }

                if (EmFitCommand != null)
                {
                    EmFitCommand.Dispose();
                }
                if (ProcQueueCommand != null)
                {
                    ProcQueueCommand.Dispose();
                }

                if (connection != null)
                {

                    connection.Close();
                    connection.Dispose();
                    connection = null;
                }
            }
            catch (System.Exception e)
            {
                logger.Error(e, "DbClose");
            }

        }
        /// <summary>
        /// Insert into table and return id
        /// </summary>
        /// <param name="TableName">table name</param>
        /// <param name="ColumnString">column names </param>
        /// <param name="ObjectVal">colunm values</param>
        /// <param name="ColumnInt">"id"</param>
        /// <returns>last id indexed in table</returns>
        public int Insert(string TableName, string ColumnString, string ObjectVal, string ColumnInt)
        {
            int id = 0;
            try
            {
                if (DBCommand == null)
                    DBCommand = connection.CreateCommand();

                // Opens the connection again if it is closed, so an insert can still run after the
                // connection has dropped to the Closed state.
                if (DBCommand.Connection.State == ConnectionState.Closed)
                    DBCommand.Connection.Open();

                DBCommand.CommandText = "Insert Into " + TableName + "(" + ColumnString + ") Values( " + ObjectVal + ")";

                if (logger.DefaultLoggerDebugMode) logger.Debug("Insert: " + DBCommand.CommandText);

                // The identity query is appended after the debug log, so the log shows only the
                // INSERT; it runs in the same batch and returns the identity of the new row.
                DBCommand.CommandText += "; SELECT SCOPE_IDENTITY()";
                // If the table has no identity column, SCOPE_IDENTITY returns NULL and the
                // conversion throws; this is caught and the method returns 0.
                id = Convert.ToInt32(DBCommand.ExecuteScalar());

                if (logger.DefaultLoggerDebugMode) logger.Debug("Id returned: " + id.ToString());

            }
            catch (Exception e)
            {
                logger.Error(e, "Insert");
            }
            finally
            {
                if (DBCommand != null) DBCommand.Dispose();
                DBCommand = null;
            }
            return id;
        } // end Insert

        /// <summary>
        /// Returns the same table name for any panel id, so the activity SELECT and both forms of
        /// the activity INSERT all target one table.
        /// </summary>
        public static string getActvtTblName(int iCpId)
        {
            return "actvtTbl";
        }
        /// <summary>
        /// gets last records date for a given panel
        /// </summary>
        public DateTime?[] getLastReportedAcivityRecordDate(int cpid)
        {
            SqlDataReader rdr = null;
            DateTime?[] barr = new DateTime?[2]; //0 -server, 1 - panel


            try
            {
                // Takes only the newest row for the panel by DateTime; the panel id is bound as a
                // parameter, not joined into the text.
                string sql = "SELECT TOP 1 DateTime,DateTimeUtc FROM " + getActvtTblName(cpid) +
                    " where " + getActvtTblName(cpid) + ".CpId = @cpid order by DateTime desc";
                DBCommand = connection.CreateCommand();
                DBCommand.CommandText = sql;
                DBCommand.Parameters.AddWithValue("@cpid", cpid);
                rdr = DBCommand.ExecuteReader();
                if (rdr.Read())
                {
                    // A NULL DateTime in the newest row is logged as a warning, and both slots are
                    // returned as null, the same result as when no row exists.
                    if (rdr.IsDBNull(0))
                    {
                        logger.Warn("Table " + getActvtTblName(cpid) + " have no records for cpid=" + cpid, true);

                        return barr;
                    }

                    barr[0] = rdr.GetDateTime(0);
                    // If DateTimeUtc is NULL this throws after slot 0 is already set, so the catch
                    // returns an array with only the first date filled.
                    barr[1] = rdr.GetDateTime(1);

                }
            }
            catch (System.Exception e)
            {
                logger.Error(e, "getLastReportedAcivityRecordDate", cpid);
                return barr;
            }
            finally
            {
                if (rdr != null) { rdr.Close(); }
            }//try
            return barr;
        } //getLastRecordDate

        /// <returns>-1 err 0 success</returns>
        public int InsertActivity(int cpid, DateTime date, int devId, int msg, int temp, int iDvRoomId, DateTime endTime, double duration)
        {
            int retval = 0;

            // Returns 0 after a successful insert and -1 when the database rejects it; a negative
            // duration throws to the caller instead.
            logger.Debug(string.Format("Insert New Activity to panel ID  = {0}, date = {1} device type id = {2} device room id = {3}, End time =  {4}, duration = {5}", cpid, date, devId, iDvRoomId, endTime, duration));

            bool sendReset = false;

            if (PrepCommand == null)
                PrepareActivityCmd(cpid);

            PrepCommand.Parameters[0].Value = cpid;
            PrepCommand.Parameters[1].Value = date;
            // Device id 0 is replaced by the room id plus the offset, so devId 0 with room 7
            // stores 107, and any other devId is stored unchanged.
            PrepCommand.Parameters[2].Value = devId == 0? iDvRoomId + NON_ADL_DV_GRP_OFFSET: devId;
            PrepCommand.Parameters[3].Value = msg;
            PrepCommand.Parameters[4].Value = temp;
            PrepCommand.Parameters[5].Value = iDvRoomId;
            // The group id is written as 0 for every activity row.
            PrepCommand.Parameters[6].Value = 0;
            PrepCommand.Parameters[7].Value = endTime;
            // This check comes before the try block, so the exception reaches the caller, while
            // parameters 0 to 7 are already set on the shared command.
            if (duration < 0.0)
                throw new ArgumentOutOfRangeException("ERROR!!! the new activity date is OLDER than the old activity!!!!");
            PrepCommand.Parameters[8].Value = duration;

            // An end time equal to this fixed date together with a zero duration switches to the
            // short INSERT without EndTime and Duration.
            if (endTime.Equals(Convert.ToDateTime("01/01/01")) && duration == 0.0)
            {
                sendReset = true;
                PrepCommand.CommandText = "INSERT INTO " + getActvtTblName(cpid) + " (CpId, [DateTime], ActvtDevId " +
                    ",ActvtSigId , ActvtParam2, iDevRoomId,ActvtGroupId ) VALUES (@id, @date, @dev, @msg, @temp " +
                    " , @iDvRoomId,@ActvtGroupId)";
                // Index 8 is removed before index 7 because removing 7 first would shift Duration
                // down to index 7.
                PrepCommand.Parameters.RemoveAt(8);
                PrepCommand.Parameters.RemoveAt(7);
            }
            try
            {
                PrepCommand.ExecuteNonQuery();

                // The shortened command is dropped, whether it succeeds or fails, so the next call
                // rebuilds the full nine-parameter command.
                if (sendReset) { PrepCommand = null; sendReset = false; }
                retval = 0;
            }
            catch (Exception e)
            {
                logger.Error(e, "InsertActivity");
                if (sendReset) PrepCommand = null;
                return -1;
            }
            return retval;
        } //InsertActivity
        /// <summary>
        /// Reuses the EmFit command across calls and returns 0 on success or -1 when the insert
        /// fails.
        /// </summary>
        public int InsertEmFit(int iCpId, string[] Parameters, DateTime dDt)
        {
            int retval = 0;

            if (EmFitCommand == null)
                PrepareEmFitCmd();

            EmFitCommand.Parameters[0].Value = iCpId;
            // The strings fill parameter positions 1 to 4 in order: hr, hr quality, rr, rr
            // quality; position 5 is then set to the timestamp.
            for (int i = 0; i < Parameters.Length; i++)
            {
                EmFitCommand.Parameters[i + 1].Value = Parameters[i];
            }
            EmFitCommand.Parameters[5].Value = dDt;
            try
            {
                EmFitCommand.ExecuteNonQuery();

                retval = 0;
            }
            catch (Exception e)
            {
                logger.Error(e, "InsertEmFit");
                return -1;
            }
            return retval;
        }
        /// <summary>
        /// Parameters are added in the same positional order that InsertEmFit writes them: id, four
        /// strings, then the timestamp.
        /// </summary>
        private void PrepareEmFitCmd()
        {
            try
            {
                EmFitCommand = new SqlCommand(null, connection);
                EmFitCommand.CommandText = "INSERT INTO EmfitDataTbl([CpId],[Hr],[HrQual],[Rr],[RrQual],[TimeDate]) VALUES (@id, @hr, @hrqual, @rr, @rrqual, @tdate)";
                SqlParameter parID = new SqlParameter("@id", SqlDbType.Int);
                SqlParameter parTdate = new SqlParameter("@tdate", SqlDbType.DateTime);
                SqlParameter parHr = new SqlParameter("@hr", SqlDbType.NVarChar, NON_ADL_DV_GRP_OFFSET);
                SqlParameter parHrQual = new SqlParameter("@hrqual", SqlDbType.NVarChar, NON_ADL_DV_GRP_OFFSET);
                SqlParameter parRr = new SqlParameter("@rr", SqlDbType.NVarChar, NON_ADL_DV_GRP_OFFSET);
                SqlParameter parRrQual = new SqlParameter("@rrqual", SqlDbType.NVarChar, NON_ADL_DV_GRP_OFFSET);
                EmFitCommand.Parameters.Add(parID);
                EmFitCommand.Parameters.Add(parHr);
                EmFitCommand.Parameters.Add(parHrQual);
                EmFitCommand.Parameters.Add(parRr);
                EmFitCommand.Parameters.Add(parRrQual);
                EmFitCommand.Parameters.Add(parTdate);
            }
            catch (Exception e)
            {
                logger.Error(e, "PrepareEmFitCmd");
            }
        }

        /// <summary>
        /// Fills the reusable alert command by position and returns 0 on success or -1 when the
        /// insert fails.
        /// </summary>
        public int InsertAlert(int cpid, DateTime date, int iAlertTypeId, int iAlertStstus, string sAlrt, string sPrm1, string sPrm2, string sPrm3)
        {
            int retval = 0;

            if (alertCommand == null)
                PrepareAlertCmd();

            alertCommand.Parameters[0].Value = cpid;
            alertCommand.Parameters[1].Value = date;
            alertCommand.Parameters[2].Value = iAlertTypeId;
            alertCommand.Parameters[3].Value = iAlertStstus;
            alertCommand.Parameters[4].Value = sAlrt;
            alertCommand.Parameters[5].Value = sPrm1;
            alertCommand.Parameters[6].Value = sPrm2;
            alertCommand.Parameters[7].Value = sPrm3;
            // EndTime and Duration are always written as NULL for alerts.
            alertCommand.Parameters[8].Value = DBNull.Value;
            alertCommand.Parameters[9].Value = DBNull.Value;

            try
            {
                alertCommand.ExecuteNonQuery();

                retval = 0;
            }
            catch (Exception e)
            {
                logger.Error(e, "InsertAlert");
                return -1;
            }
            return retval;
        }

        /// <summary>
        /// Builds the full activity INSERT once for the connection; if building fails the failure
        /// is only logged.
        /// </summary>
        private void PrepareActivityCmd(int cpid)
        {
            try
            {
                PrepCommand = new SqlCommand(null, connection);
                PrepCommand.CommandText = "INSERT INTO " + getActvtTblName(cpid) + " (CpId, [DateTime], ActvtDevId " +
                    ",ActvtSigId , ActvtParam2, iDevRoomId,ActvtGroupId,EndTime,Duration ) VALUES (@id, @date, @dev, @msg, @temp " +
                    " , @iDvRoomId,@ActvtGroupId,@EndTime,@Duration"
                    + ")";
                SqlParameter parId = new SqlParameter("@id", SqlDbType.Int);
                SqlParameter parDate = new SqlParameter("@date", SqlDbType.DateTime);
                SqlParameter parDev = new SqlParameter("@dev", SqlDbType.Int);
                SqlParameter parMsg = new SqlParameter("@msg", SqlDbType.Int);
                SqlParameter parTemp = new SqlParameter("@temp", SqlDbType.Int);
                SqlParameter iDvRoomId = new SqlParameter("@iDvRoomId", SqlDbType.Int);
                SqlParameter ActvtGroupId = new SqlParameter("@ActvtGroupId", SqlDbType.Int);
                SqlParameter EndTime = new SqlParameter("@EndTime", SqlDbType.DateTime);
                SqlParameter Duration = new SqlParameter("@Duration", SqlDbType.Float);

                // The order here defines the indices 0 to 8 used by InsertActivity, with EndTime
                // at 7 and Duration at 8.
                PrepCommand.Parameters.Add(parId);
                PrepCommand.Parameters.Add(parDate);
                PrepCommand.Parameters.Add(parDev);
                PrepCommand.Parameters.Add(parMsg);
                PrepCommand.Parameters.Add(parTemp);
                PrepCommand.Parameters.Add(iDvRoomId);
                PrepCommand.Parameters.Add(ActvtGroupId);
                PrepCommand.Parameters.Add(EndTime);
                PrepCommand.Parameters.Add(Duration);

            }
            catch (Exception e)
            {
                logger.Error(e, "PrepareActivityCmd");
            }
        }




        /// <summary>
        /// Builds the alert INSERT once; the order in which parameters are added fixes the indices
        /// InsertAlert writes.
        /// </summary>
        private void PrepareAlertCmd()
        {
            try
            {
                alertCommand = new SqlCommand(null, connection);
                alertCommand.CommandText = "insert into ActvtAlrtStsTbl ([iAlertTypeId],[iAlertStstus],[dStatusDateTime]" +
                                             ",[iCpId],[sAlrt],[sPrm1],[sPrm2],[sPrm3],[EndTime],[Duration]) values (@iAlertTypeId,@iAlertStstus,@Alertdate" +
                                             ",@cpId,@sAlrt,@sPrm1,@sPrm2,@sPrm3,@EndTime,@Duration)";

                SqlParameter parId = new SqlParameter("@cpid", SqlDbType.Int);
                SqlParameter parDate = new SqlParameter("@Alertdate", SqlDbType.DateTime);
                SqlParameter iAlertTypeId = new SqlParameter("@iAlertTypeId", SqlDbType.Int);
                SqlParameter iAlertStstus = new SqlParameter("@iAlertStstus", SqlDbType.Int);
                SqlParameter sAlrt = new SqlParameter("@sAlrt", SqlDbType.NVarChar, 255);
                SqlParameter sPrm1 = new SqlParameter("@sPrm1", SqlDbType.NVarChar, 56);
                SqlParameter sPrm2 = new SqlParameter("@sPrm2", SqlDbType.NVarChar, 1280);
                SqlParameter sPrm3 = new SqlParameter("@sPrm3", SqlDbType.NVarChar, 255);
                SqlParameter EndTime = new SqlParameter("@EndTime", SqlDbType.DateTime);
                SqlParameter Duration = new SqlParameter("@Duration", SqlDbType.Float);

                // Values bind to the SQL by parameter name, so the add order may differ from the
                // column order in the statement but must match the indices in InsertAlert.
                alertCommand.Parameters.Add(parId);
                alertCommand.Parameters.Add(parDate);
                alertCommand.Parameters.Add(iAlertTypeId);
                alertCommand.Parameters.Add(iAlertStstus);
                alertCommand.Parameters.Add(sAlrt);
                alertCommand.Parameters.Add(sPrm1);
                alertCommand.Parameters.Add(sPrm2);
                alertCommand.Parameters.Add(sPrm3);
                alertCommand.Parameters.Add(EndTime);
                alertCommand.Parameters.Add(Duration);

            }
            catch (Exception e)
            {
                logger.Error(e, "PrepareAlertCmd");
            }
        }

        /// <summary>
        /// Runs an UPDATE built from the SET text and an optional condition, with no result
        /// returned; an empty condition updates every row.
        /// </summary>
        public void UpdateTbl(string TableName, string ColNmsAndVal, string sCondition)
        {
            try
            {
                if (DBCommand == null)
                    DBCommand = connection.CreateCommand();

                if (sCondition != "")
                    sCondition = " where " + sCondition;

                DBCommand.CommandText = "UPDATE " + TableName + " SET " + ColNmsAndVal + sCondition;

                DBCommand.ExecuteNonQuery();

            }
            catch (System.Exception e)
            {
                // The failing SQL text is added to the error log so the statement can be traced.
                logger.Error(e, "UpdateTbl", DBCommand == null ? "DBCommand is null" : DBCommand.CommandText);
            }
            finally
            {
                if (DBCommand != null) { DBCommand.Dispose(); DBCommand = null; }
            }
        } // UpdateTbl


        /// <summary>
        /// Returns an open reader that the caller must read and close; returns null when the query
        /// fails.
        /// </summary>
        public SqlDataReader SelectData(string sTbl, string sColumns, string sCondition, string sSortColumn)
        {
            try
            {
                if (sCondition != "")
                    sCondition = " where " + sCondition;

                if (sSortColumn != "")
                    sSortColumn = " ORDER BY " + sSortColumn;

                if (DBCommand == null)
                    DBCommand = connection.CreateCommand();

                DBCommand.CommandText = "SELECT " + sColumns + " FROM " + sTbl + sCondition + sSortColumn;
                if (logger.DefaultLoggerDebugMode) logger.Debug("SelectData: " + DBCommand.CommandText);

                // On success the command is left in DBCommand, because the returned reader still
                // depends on it.
                return DBCommand.ExecuteReader();

            }
            catch (Exception e)
            {
                logger.Error(e, "SelectData");
                if (DBCommand != null) { DBCommand.Dispose(); DBCommand = null; }
            }
            return null;
        }


        /// <summary>
        /// Returns false when the panel has no row, the flag is NULL or the query fails.
        /// </summary>
        internal bool IsBypass(int iCpId)
        {
            SqlDataReader rdr = null;
            bool bBypass = false;

            try
            {
                string sql = "SELECT  bBypass FROM  CpUsrTbl where CpUsrTbl.iCpId = @iCpId";
                DBCommand = connection.CreateCommand();
                DBCommand.CommandText = sql;
                DBCommand.Parameters.AddWithValue("@iCpId", iCpId);
                rdr = DBCommand.ExecuteReader();
                if (rdr.Read())
                {
                    if (!rdr.IsDBNull(0))
                        bBypass = rdr.GetBoolean(0);
                }
            }
            catch (Exception e)
            {
                logger.Error(e, "IsBypass");
            }
            finally
            {
                if (rdr != null) { rdr.Close(); }
            }//try


            return bBypass;
        } //IsBypass

        /// <summary>
        /// Asks the stored procedure whether a matching event exists, using a LIKE-style pattern
        /// made from the message; any failure gives false.
        /// </summary>
        public bool IsEventAlreadyExists(string panelAccount, DateTime panelTime, string originalMessage)
        {
            bool result=false;

            try
            {
                DBCommand = connection.CreateCommand();
                DBCommand.CommandType = CommandType.StoredProcedure;
                DBCommand.CommandText = "spIsEventExists";
                DBCommand.Parameters.AddWithValue("@panelAccount", panelAccount);
                DBCommand.Parameters.AddWithValue("@panelTime", panelTime);

                // Drops the last 5 characters, then swaps the character at index 40 for a %
                // wildcard, so a 50-character message becomes a 45-character pattern and then 46
                // characters with the trailing %. A message shorter than 46 characters throws here
                // and is logged.
                var MandantoryMsg = originalMessage.Remove(originalMessage.Length - 5).Remove(40, 1).Insert(40, "%");
                DBCommand.Parameters.AddWithValue("@originalMsg", $"{MandantoryMsg}%");

                // A NULL or non-boolean scalar from the procedure throws on this cast and is
                // logged, so the method returns false.
                result = (bool)DBCommand.ExecuteScalar();
            }
            catch (Exception e)
            {
                logger.Error(e, "IsEventAlreadyExists");
            }
            finally
            {
                if (DBCommand != null) { DBCommand.Dispose(); DBCommand = null; }
            }

            return result;
        }
    } // end ParserDbCls
} // end namespace
