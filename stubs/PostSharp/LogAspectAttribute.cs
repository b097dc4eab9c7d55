// Stand-in for the PostSharp logging aspect (PostSharp is not served here): the attribute only,
// with no weaving, so [LogAspect] lines compile and do nothing.
using System;

namespace PostSharp.Aspects
{
    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public class LogAspectAttribute : Attribute
    {
        public LogAspectAttribute()
        {
        }

        /// <summary> What the woven aspect logs: the call, its arguments, its return value. </summary>
        public LogAspectAttribute(bool logCall, bool logArguments, bool logReturnValue)
        {
        }
    }
}
