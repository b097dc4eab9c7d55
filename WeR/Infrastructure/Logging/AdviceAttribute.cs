using System;

namespace WeR.Infrastructure.Logging
{
    /// <summary>
    /// Applies an advice (such as LoggingAdvice) to every method of its target. PostSharp is not
    /// served, so the advice is not woven and the attribute only marks its target.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class AdviceAttribute : Attribute
    {
        public AdviceAttribute(Type advice)
        {
            Advice = advice;
        }

        public Type Advice { get; }

        /// <summary> How a LoggingAdvice logs. </summary>
        public LoggingAdviceType AdviceType { get; set; }
    }
}
