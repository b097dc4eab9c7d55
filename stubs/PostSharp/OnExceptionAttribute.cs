// Stand-in for PostSharp's exception aspect (PostSharp is not served here): the attribute only,
// with no weaving, so [OnException] lines compile and do nothing.
using System;

namespace PostSharp.Patterns.Diagnostics
{
    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public class OnExceptionAttribute : Attribute
    {
        public OnExceptionAttribute(Type exceptionType)
        {
            ExceptionType = exceptionType;
        }

        public Type ExceptionType { get; }
    }
}
