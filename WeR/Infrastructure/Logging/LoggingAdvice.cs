namespace WeR.Infrastructure.Logging
{
    /// <summary>
    /// The advice that logs calls of T's methods, named by an [Advice] attribute.
    /// </summary>
    public class LoggingAdvice<T>
    {
    }
}
