/*
 * Reads system parameters from SystemParameterTbl using the base class's connection and command
 * helpers. Every read goes through the one query in LoadDefenition. The caller-or-default methods
 * first ask for the caller identifier and fall back to "default" when no row matched.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using WeR.DataAccess;

namespace WeR.Infrastructure.SystemParameters
{
    public class SystemParametersManager : DataAccessBase, ISystemParametersManager, ISystemParametersDataManager
    {
        public IEnumerable<SystemParameterData> LoadDefenition(SystemParameterData systemParameterData)
        {
            var key = systemParameterData.SystemParameterKey;
            var parameters = new List<SystemParameterData>();
            using var connection = OpenConnection();
            // A part passed as '' matches every row, so a null key part, turned into '' here, acts
            // as a wildcard; e.g. with only ParameterKey set, the query returns that parameter for
            // every caller.
            using var command = CreateCommand(connection,
                "SELECT CallerIdentifier, CallerName, ParameterKey, Value FROM SystemParameterTbl " +
                "WHERE (@callerIdentifier = '' OR CallerIdentifier = @callerIdentifier) AND (@callerName = '' OR CallerName = @callerName) " +
                "AND (@parameterKey = '' OR ParameterKey = @parameterKey)",
                ("@callerIdentifier", key.CallerIdentifier ?? string.Empty), ("@callerName", key.CallerName ?? string.Empty), ("@parameterKey", key.ParameterKey ?? string.Empty));
            var reader = command.ExecuteReader();
            while (reader.Read())
            {
                parameters.Add(new SystemParameterData
                {
                    SystemParameterKey = new SystemParameterKey { CallerIdentifier = reader.GetString(0), CallerName = reader.GetString(1), ParameterKey = reader.GetString(2) },
                    Value = reader.IsDBNull(3) ? null : reader.GetString(3)
                });
            }

            reader.Close();
            return parameters;
        }

        public bool Get<T>(SystemParameterKey key, out T value)
        {
            // The query has no ORDER BY, so when several rows match, the database decides which
            // one comes first.
            var parameter = LoadDefenition(new SystemParameterData { SystemParameterKey = key }).FirstOrDefault();
            // The value is converted by the type's TypeDescriptor converter under the invariant
            // culture, e.g. "30" becomes 30 for int. A stored null gives default, yet the method
            // still returns true.
            value = parameter?.Value == null ? default : (T)TypeDescriptor.GetConverter(typeof(T)).ConvertFromInvariantString(parameter.Value);
            return parameter != null;
        }

        public void GetSystemParameterValueBySpecificCallerIdentifierOrDefault(string callerIdentifier, string callerName, string parameterKey, ref int value)
        {
            // Because || short-circuits, the default row is queried only when the caller's own row
            // is absent. When neither row exists, value keeps what the caller passed in.
            if (Get(new SystemParameterKey(parameterKey, callerName, callerIdentifier), out int stored)
                || Get(new SystemParameterKey(parameterKey, callerName, SystemParameterKey.CallerIdentifierDefault), out stored))
            {
                value = stored;
            }
        }

        public void GetSystemParameterValueBySpecificCallerIdentifierOrDefault(string callerIdentifier, string callerName, string parameterKey, out string value)
        {
            // A found row with a null value returns true and stops the fallback. When neither row
            // exists, the second Get leaves value null.
            if (!Get(new SystemParameterKey(parameterKey, callerName, callerIdentifier), out value))
            {
                Get(new SystemParameterKey(parameterKey, callerName, SystemParameterKey.CallerIdentifierDefault), out value);
            }
        }
    }
}
