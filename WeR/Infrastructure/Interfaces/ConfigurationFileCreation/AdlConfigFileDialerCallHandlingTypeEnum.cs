namespace WeR.Infrastructure.Interfaces.ConfigurationFileCreation
{
    /// <summary>
    /// How a dialer destination's call is handled, read by name from an external file.
    /// </summary>
    public enum AdlConfigFileDialerCallHandlingTypeEnum
    {
        CallBack = 1,
        GprsModeOfOperation = 2
    }
}
