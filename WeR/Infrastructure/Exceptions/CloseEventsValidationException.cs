namespace WeR.Infrastructure.Exceptions
{
    /// <summary>
    /// A close-events request refused before anything was closed; Response tells why.
    /// </summary>
    public class CloseEventsValidationException : BaseServerException
    {
    }
}
