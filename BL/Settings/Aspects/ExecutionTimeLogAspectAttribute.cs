using System;

namespace BL.Settings.Aspects
{
    /// <summary>
    /// Logs how long its target runs. PostSharp is not served, so the aspect is not woven and the
    /// attribute only marks its target.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Method)]
    public class ExecutionTimeLogAspectAttribute : Attribute
    {
    }
}
