using System;

namespace WeR.Infrastructure.Utilities
{
    /// <summary>
    /// Marks a member whose execution time the performance aspect logs; with no weaving it does
    /// nothing.
    /// </summary>
    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public class LogExecutionPerformanceAttribute : Attribute
    {
    }
}
