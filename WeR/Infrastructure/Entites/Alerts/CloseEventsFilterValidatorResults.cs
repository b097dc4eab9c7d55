/*
 * Collects text remarks in a list that can be added to but never replaced, and writes them out as
 * a JSON array of strings; an empty list gives false and "[]".
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace WeR.Infrastructure.Entites.Alerts
{
    /// <summary>
    /// The remarks a close of events produced.
    /// </summary>
    public class CloseEventsFilterValidatorResults
    {
        public List<string> ValidationResults { get; } = new List<string>();

        public bool HasValidationResults => ValidationResults.Count > 0;

        public string ValidationResultsToJsonString()
        {
            return JsonConvert.SerializeObject(ValidationResults);
        }
    }
}
