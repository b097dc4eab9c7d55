using System;

namespace WeR.Infrastructure.Utility.AOP
{
    /// <summary>
    /// Marks a member whose calls the logging aspect records; with no weaving it does nothing.
    /// </summary>
    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public class LoggableAspectAttribute : Attribute
    {
    }
}
