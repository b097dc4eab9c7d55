using System;

namespace WeR.Infrastructure.Shared.Aspects.Exceptions
{
    /// <summary>
    /// Logs the exceptions its target throws. PostSharp is not served, so the aspect is not woven
    /// and the attribute only marks its target.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Method)]
    public class ExceptionAspectAttribute : Attribute
    {
    }
}
