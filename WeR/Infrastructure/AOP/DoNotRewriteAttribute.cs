using System;

namespace WeR.Infrastructure.Aop
{
    /// <summary>
    /// Marks a method that the aspect weaver leaves as written. PostSharp is not served, so nothing
    /// is woven and the attribute does nothing.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public class DoNotRewriteAttribute : Attribute
    {
    }
}
