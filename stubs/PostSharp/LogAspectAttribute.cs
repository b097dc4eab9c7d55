// Stand-in for the PostSharp logging aspect (PostSharp is not served here): the attribute only,
// with no weaving, so [LogAspect] lines compile and do nothing.
using System;

namespace PostSharp.Aspects
{
    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public class LogAspectAttribute : Attribute
    {
    }
}
