namespace WeR.Infrastructure.JsonEntities
{
    /// <summary>
    /// The answer of an API call that reports a status.
    /// </summary>
    public class StatusResult : Result
    {
    }
}
