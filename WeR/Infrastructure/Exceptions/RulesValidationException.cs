using System.Collections.Generic;
using WeR.Infrastructure.Entites.ADL.Rules;

namespace WeR.Infrastructure.Exceptions
{
    /// <summary>
    /// Account rules that failed validation, with every failure found.
    /// </summary>
    public class RulesValidationException : BaseServerException
    {
        public RulesValidationException(string message) : base(message)
        {
        }

        public List<AdlAccountRulesValidationResults> Failures { get; set; }
    }
}
