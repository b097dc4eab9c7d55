/*
 * Pairs a parameter's key with its stored value, which may be null.
 */
namespace WeR.Infrastructure.SystemParameters
{
    public class SystemParameterData
    {
        public SystemParameterKey SystemParameterKey { get; set; }

        public string Value { get; set; }
    }
}
