using System;

namespace WeR.Infrastructure.Aspects
{
    /// <summary>
    /// Marks a method whose run is measured under the given name. PostSharp is not served, so the
    /// aspect is not woven and the attribute only records the name.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public class MeasureAspectAttribute : Attribute
    {
        public MeasureAspectAttribute(string name)
        {
            Name = name;
        }

        public string Name { get; }
    }
}
