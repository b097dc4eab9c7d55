using System;

namespace LORRITOR.Core.Contracts.Attributes.Pso.Aop.Aspects.Logging.Parameters
{
    /// <summary>
    /// Logs the parameters its target is called with. PostSharp is not served, so the aspect is not
    /// woven and the attribute only marks its target.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Method)]
    public class LogTaxParameterAttribute : Attribute
    {
    }
}
