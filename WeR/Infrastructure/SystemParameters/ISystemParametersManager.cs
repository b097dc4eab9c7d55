using System.Collections.Generic;

namespace WeR.Infrastructure.SystemParameters
{
    public interface ISystemParametersManager
    {
        /// <summary>
        /// The stored parameters that match the key; a blank part of the key matches any value.
        /// </summary>
        IEnumerable<SystemParameterData> LoadDefenition(SystemParameterData systemParameterData);

        /// <returns>false, and value left at its default, when the parameter is not stored</returns>
        bool Get<T>(SystemParameterKey key, out T value);

        /// <summary>
        /// Reads the parameter of the caller identifier, else of the default identifier; with neither
        /// stored, the value is left as it was.
        /// </summary>
        void GetSystemParameterValueBySpecificCallerIdentifierOrDefault(string callerIdentifier, string callerName, string parameterKey, ref int value);

        /// <summary>
        /// Reads the parameter of the caller identifier, else of the default identifier, else null.
        /// </summary>
        void GetSystemParameterValueBySpecificCallerIdentifierOrDefault(string callerIdentifier, string callerName, string parameterKey, out string value);
    }
}
