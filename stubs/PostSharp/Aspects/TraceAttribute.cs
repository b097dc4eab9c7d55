// Stand-in for PostSharp's tracing aspect as the files that import PostSharp.Aspects name it
// (PostSharp is not served here): the attribute only, with no weaving, so [Trace] lines compile
// and do nothing.
using System;

namespace PostSharp.Aspects
{
    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public class TraceAttribute : Attribute
    {
    }
}
