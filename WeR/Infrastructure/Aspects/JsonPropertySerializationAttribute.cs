using System;

namespace WeR.Infrastructure.Aspects
{
    /// <summary>
    /// Marks a field that holds a serialized property's value. PostSharp is not served, so the
    /// aspect is not woven and the attribute only marks its target.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class JsonPropertySerializationAttribute : Attribute
    {
    }
}
