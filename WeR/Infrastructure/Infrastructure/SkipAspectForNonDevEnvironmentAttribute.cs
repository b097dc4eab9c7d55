using System;

namespace WeR.Infrastructure.Infrastructure
{
    /// <summary>
    /// Marks a method whose aspects run only in development. PostSharp is not served, so no aspect
    /// is woven and the attribute only marks its target.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public class SkipAspectForNonDevEnvironmentAttribute : Attribute
    {
    }
}
