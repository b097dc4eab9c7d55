using System;

namespace WeR.Infrastructure.Aspects
{
    /// <summary>
    /// Marks a property serialized through its field. PostSharp is not served, so the
    /// aspect is not woven and the attribute only marks its target.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class PropertySerializationWithAspectsAttribute : Attribute
    {
    }
}
