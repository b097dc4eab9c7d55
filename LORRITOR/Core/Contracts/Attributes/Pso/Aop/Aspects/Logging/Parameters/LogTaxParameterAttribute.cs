using System;

namespace LORRITOR.Core.Contracts.Attributes.Pso.Aop.Aspects.Logging.Parameters
{
    /// <summary>
    /// Marks a method whose arguments are logged. PostSharp is not served, so the aspect is not woven
    /// and the attribute does nothing.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public class LogTaxParameterAttribute : Attribute
    {
    }
}
