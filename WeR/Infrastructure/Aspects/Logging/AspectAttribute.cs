using System;

namespace WeR.Infrastructure.Aspects.Logging
{
    /// <summary>
    /// Marks a member for the given logging aspects. PostSharp is not served, so the aspects are not
    /// woven and the attribute only records them.
    /// </summary>
    [AttributeUsage(AttributeTargets.All)]
    public class AspectAttribute : Attribute
    {
        public AspectAttribute(Aspects aspects)
        {
            Aspects = aspects;
        }

        public Aspects Aspects { get; }
    }
}
