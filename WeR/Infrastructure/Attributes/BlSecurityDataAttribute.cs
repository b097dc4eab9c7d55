using System;
using ADLResources;

namespace WeR.Infrastructure.Attributes
{
    /// <summary>
    /// Model metadata: the kind of secured data a member holds.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public class BlSecurityDataAttribute : Attribute
    {
        public SecureKindDataEnum KindData { get; set; }
    }
}
