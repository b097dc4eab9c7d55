namespace WeR.Infrastructure.Interfaces.Panel
{
    /// <summary>
    /// Whether a batch's state condition matched; True and Success name the same outcome.
    /// </summary>
    public enum BatchFileStateDataConditionMatchResultTypesEnum
    {
        True,
        Success = True,
        Error
    }
}
