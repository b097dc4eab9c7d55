using System;

namespace WeR.Infrastructure.Attributes
{
    /// <summary>
    /// Marks a time-zone method whose exceptions are logged with the given message, formatted with
    /// the method's arguments. PostSharp is not served, so the aspect is not woven and the attribute
    /// only records the message.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public class TimeZoneExceptionHandlerAspectAttribute : Attribute
    {
        public TimeZoneExceptionHandlerAspectAttribute(string message)
        {
            Message = message;
        }

        public string Message { get; }
    }
}
