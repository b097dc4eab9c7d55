using System;

namespace BL.Settings.Aspects
{
    /// <summary>
    /// Wraps the ADL module's calls with their logging. PostSharp is not served, so the
    /// aspect is not woven and the attribute only marks its target.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Method)]
    public class AdlModuleExecAspectAttribute : Attribute
    {
    }
}
