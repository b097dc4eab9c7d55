namespace WeR.Infrastructure.Configuration
{
    /// <summary>
    /// Where a setting is read from; the three names all mean the process environment.
    /// </summary>
    public enum ConfigurationProviderTypesEnum
    {
        Environment = 0,
        Env = Environment,
        EnvironmentVariables = Environment
    }
}
