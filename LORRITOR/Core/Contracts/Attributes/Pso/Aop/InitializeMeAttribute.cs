using System;

namespace LORRITOR.Core.Contracts.Attributes.Pso.Aop
{
    /// <summary>
    /// Marks the constructor that the container uses. PostSharp is not served, so the aspect is not
    /// woven and the attribute only records its flag.
    /// </summary>
    [AttributeUsage(AttributeTargets.Constructor)]
    public class InitializeMeAttribute : Attribute
    {
        public InitializeMeAttribute(bool initialize)
        {
            Initialize = initialize;
        }

        public bool Initialize { get; }
    }
}
