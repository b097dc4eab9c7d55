using System;
using BL.Settings.Aspects;

namespace WeR.Infrastructure.AOP
{
    /// <summary>
    /// Names what the woven aspect does when its method throws. PostSharp is not served, so the
    /// aspect is not woven and the exception goes on to the caller.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public class ExceptionFlowBehaviorAttribute : Attribute
    {
        public ExceptionFlowBehaviorAttribute(FlowBehavior flowBehavior)
        {
        }
    }
}
