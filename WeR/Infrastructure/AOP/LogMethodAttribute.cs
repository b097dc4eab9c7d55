using System;

namespace WeR.Infrastructure.Aop
{
    /// <summary>
    /// Marks a method whose calls the woven aspect logs. PostSharp is not served, so the aspect is
    /// not woven and the attribute does nothing.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public class LogMethodAttribute : Attribute
    {
    }
}
