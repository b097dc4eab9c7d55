using System;

namespace WeR.Infrastructure.AOP
{
    /// <summary>
    /// Logs a method's entry, arguments, exit and exceptions. PostSharp is not served, so the
    /// aspect is not woven and the attribute only marks its target.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public class FullMethodLoggingAspectAttribute : Attribute
    {
    }
}
