// Stand-in for PostSharp's tracing aspect (PostSharp is not served here): the attribute only, with
// no weaving, so [TraceAttribute] lines compile and do nothing.
using System;

namespace PostSharp.Patterns.Diagnostics
{
    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public class TraceAttribute : Attribute
    {
    }
}
