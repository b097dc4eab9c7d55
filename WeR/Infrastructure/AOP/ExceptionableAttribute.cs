using System;

namespace WeR.Infrastructure.AOP
{
    /// <summary>
    /// Marks a method whose exceptions the woven aspect logs. PostSharp is not served, so the aspect
    /// is not woven and the attribute does nothing.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public class ExceptionableAttribute : Attribute
    {
    }
}
