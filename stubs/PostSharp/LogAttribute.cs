// Stand-in for the PostSharp logging aspect (PostSharp is not served here): the attribute only,
// with no weaving, so [Log] lines compile and do nothing.
using System;

namespace PostSharp.Patterns.Diagnostics
{
    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public class LogAttribute : Attribute
    {
        public bool AttributeExclude { get; set; }

        public int AttributePriority { get; set; }
    }
}
