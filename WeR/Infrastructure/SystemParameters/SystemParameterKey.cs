namespace WeR.Infrastructure.SystemParameters
{
    /// <summary>
    /// Names a system parameter: who it is for (a vendor, a subscriber or the default), the caller
    /// that reads it and the parameter itself.
    /// </summary>
    public class SystemParameterKey
    {
        public const string CallerIdentifierDefault = "default";

        public SystemParameterKey()
        {
        }

        public SystemParameterKey(string parameterKey, string callerName = CallerIdentifierDefault, string callerIdentifier = CallerIdentifierDefault)
        {
            ParameterKey = parameterKey;
            CallerName = callerName;
            CallerIdentifier = callerIdentifier;
        }

        public string CallerIdentifier { get; set; }

        public string CallerName { get; set; }

        public string ParameterKey { get; set; }
    }
}
