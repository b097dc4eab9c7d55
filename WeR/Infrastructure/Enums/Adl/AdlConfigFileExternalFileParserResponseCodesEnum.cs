namespace WeR.Infrastructure.Enums.Adl
{
    /// <summary>
    /// Why an external configuration file was refused.
    /// </summary>
    public enum AdlConfigFileExternalFileParserResponseCodesEnum
    {
        GeneralError,
        InvalidSyntaxOrEmptyFile,
        RULE_TYPE_UNKNOWN
    }
}
