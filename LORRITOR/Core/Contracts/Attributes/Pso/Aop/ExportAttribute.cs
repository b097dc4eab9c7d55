using System;

namespace LORRITOR.Core.Contracts.Attributes.Pso.Aop
{
    /// <summary>
    /// Marks a class as the implementation of the contract it exports. Nothing registers classes by
    /// this attribute; the parts' container factories register them.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class ExportAttribute : Attribute
    {
        public ExportAttribute(Type contractType)
        {
            ContractType = contractType;
        }

        public Type ContractType { get; }
    }
}
