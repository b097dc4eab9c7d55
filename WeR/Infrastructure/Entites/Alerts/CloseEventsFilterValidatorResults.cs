using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;

namespace WeR.Infrastructure.Entites.Alerts
{
    /// <summary>
    /// What a close-events request found wrong with its filter, one message each.
    /// </summary>
    public class CloseEventsFilterValidatorResults
    {
        public List<string> ValidationResults { get; } = new List<string>();

        public bool HasValidationResults => ValidationResults.Any();

        public string ValidationResultsToJsonString()
        {
            return JsonConvert.SerializeObject(ValidationResults);
        }
    }
}
