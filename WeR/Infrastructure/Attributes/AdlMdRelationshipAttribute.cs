using System;

namespace WeR.Infrastructure.Attributes
{
    /// <summary>
    /// Model metadata of a member: the path of the field it maps to.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public class AdlMdRelationshipAttribute : Attribute
    {
        public string FieldTablePath { get; set; }
    }
}
