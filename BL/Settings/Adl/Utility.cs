/*
 * Selects the system parameters that apply to one vendor under a caller name and reads integer
 * limits from them. GetFilteredSystemParameters loads the caller's definitions and keeps either
 * the vendor's own entries or, if there are none, those under the default identifier;
 * GetUserLimitsValue then looks up one key in that result.
 */
using System.Collections.Generic;
using System.Linq;
using WeR.Infrastructure.SystemParameters;

namespace BL.Settings.Adl
{
    internal static class Utility
    {
        const string AdlRulePolicyFamilyInstanceName = "AdlRulePolicyFamily";
        const string AdlRulePolicyProInstanceName = "AdlRulePolicyPro";

        public static IEnumerable<SystemParameterData> GetFilteredSystemParameters(ISystemParametersManager systemParametersManager, string callerName, int vendorId)
        {
            SystemParameterData systemParameterDataParam = new SystemParameterData
            {
                SystemParameterKey = CreateSystemParameterKey(string.Empty, callerName, string.Empty)
            };

            var rawParameters = systemParametersManager.LoadDefenition(systemParameterDataParam);

            // Example: for vendor 7, if any entry is identified "7", only those entries survive
            // and default entries are dropped rather than merged; with none, only default entries
            // remain.
            var vendorKey = rawParameters.Any(o => o.SystemParameterKey.CallerIdentifier == vendorId.ToString()) ? 
                vendorId.ToString() :
                SystemParameterKey.CallerIdentifierDefault;

            return rawParameters.Where(o => o.SystemParameterKey.CallerIdentifier == vendorKey);
        }

        public static SystemParameterKey CreateSystemParameterKey(string callerIdentifier, string callerName, string parameterKey)
        {
            return new SystemParameterKey
            {
                CallerIdentifier = callerIdentifier,
                CallerName = callerName,
                ParameterKey = parameterKey
            };
        }

        public static int GetUserLimitsValue(IEnumerable<SystemParameterData> systemParameters, string key)
        {
            var parameter = systemParameters.FirstOrDefault(o => o.SystemParameterKey.ParameterKey == key);
            if (parameter is null)
            {
                // int.MinValue stands for both a missing key and an unparsable value, so callers
                // cannot tell them apart; with duplicate keys the first match wins.
                return int.MinValue;
            }

            if (int.TryParse(parameter.Value, out int parameterVal))
            {
                return parameterVal;
            }

            return int.MinValue;
        }


    }
}
