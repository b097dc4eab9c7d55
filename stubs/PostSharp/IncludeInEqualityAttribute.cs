// Stand-in for PostSharp's IncludeInEquality (PostSharp is not served here): the attribute only, with
// no weaving.
using System;

namespace PostSharp.Patterns.Model
{
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public class IncludeInEqualityAttribute : Attribute
    {
    }
}
