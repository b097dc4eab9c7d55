using System;

namespace WeR.Infrastructure.Aspects
{
    /// <summary>
    /// Marks a method whose exceptions are tracked; with DoNotThrow the woven aspect returns
    /// ReturnValue instead. PostSharp is not served, so the aspect is not woven and the attribute
    /// only records its settings.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public class TrackExceptionAspectAttribute : Attribute
    {
        public bool DoNotThrow { get; set; }

        public object ReturnValue { get; set; }
    }
}
