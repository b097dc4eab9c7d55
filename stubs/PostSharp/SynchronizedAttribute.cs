// Stand-in for PostSharp's Synchronized threading model (PostSharp is not served here): the attribute
// only, with no weaving.
using System;

namespace PostSharp.Patterns.Threading
{
    [AttributeUsage(AttributeTargets.Class)]
    public class SynchronizedAttribute : Attribute
    {
        public SynchronizedAttribute(bool runtimeVerification)
        {
        }

        public bool AttributeExclude { get; set; }
    }
}
