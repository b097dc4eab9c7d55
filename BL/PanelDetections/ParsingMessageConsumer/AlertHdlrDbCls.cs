using System;
using System.Data.SqlClient;
using WeR.Infrastructure.Aspects;
using WeR.Infrastructure.Configuration;
using WeR.Infrastructure.EnvironmentVariables;
using WeR.Infrastructure.Logging;
using WeR.Infrastructure.Logging.Entites;

namespace BL.PanelDetections.ParsingMessageConsumer
{

    /// <summary>
    /// Data access component for alert handling with SQL Server database
    /// </summary>
    public class AlertHdlrDbCls : IDisposable
    {
        private SqlConnection DbConnection;
        private SqlCommand DbCommand;
        private SqlCommand insertCommand;
        private static readonly Logger logger = new(typeof(AlertHdlrDbCls), WeRLogicalUnit.BL_PDD_ParsingMessageConsumer);

        /// <summary>
        /// Database connection string from configuration
        /// </summary>
        public static readonly string CONCT_STR = ConfigurationReaderHandler.Instance.GetValue<string>(
            EnvironmentVariableTypesEnum.DBConnectionString,
            string.Empty,
            ConfigurationProviderTypesEnum.Env);

        private static bool dbConnectionStringReported = false;

        /// <summary>
        /// Gets a single integer ID from specified table and condition
        /// </summary>
        /// <param name="TableName">Table name to query</param>
        /// <param name="ColumnInt">Column name to retrieve</param>
        /// <param name="sCondition">Condition filter string</param>
        /// <returns>Integer value or 0 if not found</returns>
        [MeasureAspect("AlertHdlrDbCls.GetId")]
        public int GetId(string TableName, string ColumnInt, string sCondition)
        {
            int nRet = 0;
            SqlDataReader dr = null;

            try
            {
                if (sCondition != "")
                {
                    sCondition = " where " + sCondition;
                }

                DbCommand = DbConnection.CreateCommand();
                DbCommand.CommandText = "Select " + ColumnInt + " From " + TableName + sCondition;
                logger.Debug(DbCommand.CommandText);
                dr = DbCommand.ExecuteReader();

                if (dr.Read() && !dr.IsDBNull(0))
                {
                    nRet = dr.GetInt32(0);
                }

                DbCommand?.Dispose(); DbCommand = null;
                dr?.Close();
            }
            catch (Exception exc)
            {
                logger.Error(exc);
                DbCommand?.Dispose(); DbCommand = null;
                dr?.Close();
            }
            return nRet;
        }

        /// <summary>
        /// Gets a decimal value as double from specified table and condition
        /// </summary>
        /// <param name="TableName">Table name to query</param>
        /// <param name="ColumnDouble">Column name to retrieve</param>
        /// <param name="sCondition">Condition filter string</param>
        /// <returns>Double value or 0 if not found</returns>
        [MeasureAspect("AlertHdlrDbCls.GetDecimalAsDouble")]
        public double GetDecimalAsDouble(string TableName, string ColumnDouble, string sCondition)
        {
            double nRet = 0;
            SqlDataReader dr = null;

            try
            {
                if (sCondition != "")
                {
                    sCondition = " where " + sCondition;
                }

                DbCommand = DbConnection.CreateCommand();
                DbCommand.CommandText = "Select " + ColumnDouble + " From " + TableName + sCondition;
                logger.Debug(DbCommand.CommandText);
                dr = DbCommand.ExecuteReader();

                if (dr.Read() && !dr.IsDBNull(0))
                {
                    nRet = System.Convert.ToDouble(dr.GetDecimal(0));
                }

                DbCommand?.Dispose(); DbCommand = null;
                dr?.Close();
            }
            catch (Exception exc)
            {
                logger.Error(exc);
                DbCommand?.Dispose(); DbCommand = null;
                dr?.Close();
            }
            return nRet;
        }

        /// <summary>
        /// Gets a datetime value from specified table and condition
        /// </summary>
        /// <param name="TableName">Table name to query</param>
        /// <param name="ColumnInt">Column name to retrieve</param>
        /// <param name="sCondition">Condition filter string</param>
        /// <returns>DateTime value or DateTime.Now if not found</returns>
        [MeasureAspect("AlertHdlrDbCls.GetDateTime")]
        public DateTime GetDateTime(string TableName, string ColumnInt, string sCondition = "")
        {
            var DtRet = DateTime.Now;
            SqlDataReader dr = null;

            try
            {
                if (sCondition != "")
                {
                    sCondition = " where " + sCondition;
                }

                DbCommand = DbConnection.CreateCommand();
                DbCommand.CommandText = "Select " + ColumnInt + " From " + TableName + sCondition;
                dr = DbCommand.ExecuteReader();

                if (dr.Read() && !dr.IsDBNull(0))
                {
                    DtRet = dr.GetDateTime(0);
                }

                DbCommand?.Dispose(); DbCommand = null;
                dr?.Close();
            }
            catch (Exception exc)
            {
                logger.Error(exc);
                DbCommand?.Dispose(); DbCommand = null;
                dr?.Close();
            }
            return DtRet;
        }

        /// <summary>
        /// Gets a string value from specified table and condition
        /// </summary>
        /// <param name="TableName">Table name to query</param>
        /// <param name="ColumnInt">Column name to retrieve</param>
        /// <param name="sCondition">Condition filter string</param>
        /// <returns>String value or empty string if not found</returns>
        [MeasureAspect("AlertHdlrDbCls.GetItem")]
        public string GetItem(string TableName, string ColumnInt, string sCondition)
        {
            string Ret = "";
            object Obj = null;
            SqlDataReader dr = null;

            try
            {
                if (sCondition != "")
                {
                    sCondition = " where " + sCondition;
                }

                DbCommand = DbConnection.CreateCommand();
                DbCommand.CommandText = "Select " + ColumnInt + " From " + TableName + sCondition;
                logger.Debug(DbCommand.CommandText);
                dr = DbCommand.ExecuteReader();

                if (dr.Read() && !dr.IsDBNull(0))
                {
                    Obj = dr.GetValue(0);
                }

                DbCommand?.Dispose(); DbCommand = null;
                dr?.Close();
            }
            catch (Exception exc)
            {
                logger.Error(exc);
                DbCommand?.Dispose(); DbCommand = null;
                dr?.Close();
            }

            if (Obj != null)
            {
                Ret = Obj.ToString();
            }
            else
            {
                Ret = "";
            }

            return Ret;
        }

        /// <summary>
        /// Initializes database connection
        /// </summary>
        public AlertHdlrDbCls()
        {
            try
            {
                if (!dbConnectionStringReported)
                {
                    logger.Info($"DB Connection String configured: {!string.IsNullOrEmpty(CONCT_STR)}");
                    dbConnectionStringReported = true;
                }

                DbConnection = new SqlConnection(CONCT_STR);
                DbConnection.Open();
            }
            catch (Exception exc)
            {
                logger.Error(exc);
            }
        }

        /// <summary>
        /// Disposes database connections and resources
        /// </summary>
        [MeasureAspect("AlertHdlrDbCls.Dispose")]
        public void Dispose()
        {
            try
            {
                DbCommand?.Dispose(); DbCommand = null;
                insertCommand?.Dispose(); insertCommand = null;

                if (DbConnection.State == System.Data.ConnectionState.Open)
                {
                    DbConnection.Dispose();
                }
                else
                {
                    logger.Warn("trying to close a connection not in Opened state....Maybe I left the connection open. Current status:" + DbConnection.State.ToString());
                }
            }
            catch (Exception exc)
            {
                logger.Error(exc);
            }
        }

        /// <summary>
        /// Updates table with specified values and condition
        /// </summary>
        /// <param name="TableName">Table to update</param>
        /// <param name="ColNmsAndVal">Column names and values to set</param>
        /// <param name="sCondition">Condition filter string</param>
        [MeasureAspect("AlertHdlrDbCls.UpdateTbl")]
        public void UpdateTbl(string TableName, string ColNmsAndVal, string sCondition)
        {
            try
            {
                DbCommand ??= DbConnection.CreateCommand();
                if (sCondition != "")
                {
                    sCondition = " where " + sCondition;
                }

                DbCommand.CommandText = "UPDATE " + TableName + " SET " + ColNmsAndVal + sCondition;
                logger.Debug(DbCommand.CommandText);
                DbCommand.ExecuteNonQuery();
                DbCommand?.Dispose(); DbCommand = null;
            }
            catch (Exception exc)
            {
                logger.Error(exc);
                DbCommand?.Dispose(); DbCommand = null;
            }
        }

        /// <summary>
        /// Selects data from specified table with columns, condition and sorting
        /// </summary>
        /// <param name="sTbl">Table name</param>
        /// <param name="sColumns">Columns to select</param>
        /// <param name="sCondition">Condition filter string</param>
        /// <param name="sSortColumn">Column for sorting</param>
        /// <returns>SqlDataReader with results</returns>
        [MeasureAspect("AlertHdlrDbCls.SelectData")]
        public SqlDataReader SelectData(string sTbl, string sColumns, string sCondition = "", string sSortColumn = "")
        {
            try
            {
                if (sCondition != "")
                {
                    sCondition = " where " + sCondition;
                }

                if (sSortColumn != "")
                {
                    sSortColumn = " ORDER BY " + sSortColumn;
                }

                DbCommand ??= DbConnection.CreateCommand();
                DbCommand.CommandText = "SELECT " + sColumns + " FROM " + sTbl + sCondition + sSortColumn;
                logger.Debug(DbCommand.CommandText);
                return DbCommand.ExecuteReader();
            }
            catch (Exception exc)
            {
                logger.Error(exc);
            }
            finally
            {
                DbCommand?.Dispose(); DbCommand = null;
            }

            return null;
        }
    }
}
