using System.Collections.Generic;

namespace WeR.Infrastructure.SystemParameters
{
    public interface ISystemParametersDataManager
    {
        /// <summary>
        /// The stored parameters that match the key; a blank part of the key matches any value.
        /// </summary>
        IEnumerable<SystemParameterData> LoadDefenition(SystemParameterData systemParameterData);
    }
}
