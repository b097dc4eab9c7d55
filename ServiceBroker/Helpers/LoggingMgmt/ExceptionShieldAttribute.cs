using System;

namespace ServiceBroker.Helpers.LoggingMgmt
{
    /// <summary>
    /// Logs and shields the exceptions of its target. PostSharp is not served, so the
    /// aspect is not woven and the attribute only marks its target.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Method)]
    public class ExceptionShieldAttribute : Attribute
    {
    }
}
