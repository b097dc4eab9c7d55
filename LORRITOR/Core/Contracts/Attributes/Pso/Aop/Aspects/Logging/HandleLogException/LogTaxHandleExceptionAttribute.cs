using System;

namespace LORRITOR.Core.Contracts.Attributes.Pso.Aop.Aspects.Logging.HandleLogException
{
    /// <summary>
    /// Marks a method whose exceptions are logged. PostSharp is not served, so the aspect is not
    /// woven and the attribute does nothing.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public class LogTaxHandleExceptionAttribute : Attribute
    {
    }
}
