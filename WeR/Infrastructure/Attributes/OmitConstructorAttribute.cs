using System;

namespace WeR.Infrastructure.Attributes
{
    /// <summary>
    /// Marks a class whose constructor the woven aspects leave out. PostSharp is not served, so the
    /// attribute only marks its target.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class OmitConstructorAttribute : Attribute
    {
    }
}
