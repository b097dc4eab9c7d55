using System;
using BL.Settings.CustomLogLevel;

namespace WeR.Infrastructure.AOP.LogAspects
{
    /// <summary>
    /// Marks a method whose calls are logged, at the level given. PostSharp is not served, so the
    /// aspect is not woven and the attribute only marks its target.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public class LogAspectAttribute : Attribute
    {
        public LogAspectAttribute()
        {
        }

        public LogAspectAttribute(LogLevel logLevel)
        {
        }
    }
}
