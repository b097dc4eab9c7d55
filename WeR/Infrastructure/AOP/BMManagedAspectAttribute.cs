using System;

namespace WeR.Infrastructure.AOP
{
    /// <summary>
    /// Marks a method that the business-manager aspect wraps. PostSharp is not served, so the
    /// aspect is not woven and the attribute only marks its target.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public class BMManagedAspectAttribute : Attribute
    {
    }
}
