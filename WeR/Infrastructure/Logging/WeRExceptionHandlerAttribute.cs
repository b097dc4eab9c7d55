using System;

namespace WeR.Infrastructure.Logging
{
    /// <summary>
    /// Marks a method whose exceptions the woven handler logs. PostSharp is not served, so the
    /// handler is not woven and the attribute only records its flag.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public class WeRExceptionHandlerAttribute : Attribute
    {
        public WeRExceptionHandlerAttribute(bool handleException)
        {
            HandleException = handleException;
        }

        public bool HandleException { get; }
    }
}
