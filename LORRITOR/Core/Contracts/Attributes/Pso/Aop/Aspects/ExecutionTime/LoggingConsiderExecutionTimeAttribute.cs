using System;

namespace LORRITOR.Core.Contracts.Attributes.Pso.Aop.Aspects.ExecutionTime
{
    /// <summary>
    /// Marks a method whose execution time is logged. PostSharp is not served, so the aspect is not
    /// woven and the attribute does nothing.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public class LoggingConsiderExecutionTimeAttribute : Attribute
    {
    }
}
