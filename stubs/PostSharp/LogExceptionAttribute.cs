// Stand-in for PostSharp's exception logging aspect (PostSharp is not served here): the attribute
// only, with no weaving, so [LogException] lines compile and do nothing.
using System;

namespace PostSharp.Patterns.Diagnostics
{
    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public class LogExceptionAttribute : Attribute
    {
    }
}
