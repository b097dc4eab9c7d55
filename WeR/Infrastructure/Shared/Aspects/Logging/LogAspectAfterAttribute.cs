using System;

namespace WeR.Infrastructure.Shared.Aspects.Logging
{
    /// <summary>
    /// Logs its target's result after it runs. PostSharp is not served, so the aspect is not
    /// woven and the attribute only marks its target.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Method)]
    public class LogAspectAfterAttribute : Attribute
    {
    }
}
