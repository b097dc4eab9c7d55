using System;
using System.Data.SqlClient;
using WeR.Infrastructure.Configuration;
using WeR.Infrastructure.EnvironmentVariables;

namespace WeR.DataAccess
{
    /// <summary>
    /// Opens the database named by the ConnectionString setting and builds parameterized commands
    /// on it; a null value is passed as NULL.
    /// </summary>
    public abstract class DataAccessBase
    {
        protected static SqlConnection OpenConnection()
        {
            var connection = new SqlConnection(ConfigurationReaderHandler.Instance.GetValue(EnvironmentVariableTypesEnum.ConnectionString, string.Empty));
            connection.Open();
            return connection;
        }

        protected static SqlCommand CreateCommand(SqlConnection connection, string commandText, params (string Name, object Value)[] parameters)
        {
            var command = new SqlCommand(commandText, connection);
            foreach (var parameter in parameters)
            {
                command.Parameters.AddWithValue(parameter.Name, parameter.Value ?? DBNull.Value);
            }

            return command;
        }
    }
}
