/*
 * Shared helpers for the data-access classes. They build connections from the ConnectionString
 * setting, which is read again on every call, and commands with named parameters. They also offer
 * one-shot scalar and non-query calls that open and close their own connection. Callers of
 * OpenConnection and CreateCommand own the returned objects and must dispose of them.
 */
using System;
using System.Data.SqlClient;
using WeR.Infrastructure.Configuration;
using WeR.Infrastructure.EnvironmentVariables;

namespace WeR.DataAccess
{
    /// <summary>
    /// Opens connections to the database that the ConnectionString setting names.
    /// </summary>
    public abstract class DataAccessBase
    {
        protected static SqlConnection OpenConnection()
        {
            var connection = new SqlConnection(ConfigurationReaderHandler.Instance.GetValue<string>(EnvironmentVariableTypesEnum.ConnectionString, string.Empty));
            connection.Open();
            return connection;
        }

        protected static SqlCommand CreateCommand(SqlConnection connection, string commandText, params (string Name, object Value)[] parameters)
        {
            var command = new SqlCommand(commandText, connection);
            foreach (var (name, value) in parameters)
            {
                // A null value goes out as DBNull, so a C# null becomes SQL NULL both in
                // conditions and in written columns.
                command.Parameters.AddWithValue(name, value ?? DBNull.Value);
            }

            return command;
        }

        /// <returns>the first column of the first row, or null when there is no row or it is NULL</returns>
        protected static object ExecuteScalar(string commandText, params (string Name, object Value)[] parameters)
        {
            using var connection = OpenConnection();
            var value = CreateCommand(connection, commandText, parameters).ExecuteScalar();
            return value == DBNull.Value ? null : value;
        }

        /// <summary>
        /// Returns the affected row count, which the upsert callers test against 0 to decide
        /// whether to insert.
        /// </summary>
        protected static int ExecuteNonQuery(string commandText, params (string Name, object Value)[] parameters)
        {
            using var connection = OpenConnection();
            return CreateCommand(connection, commandText, parameters).ExecuteNonQuery();
        }
    }
}
