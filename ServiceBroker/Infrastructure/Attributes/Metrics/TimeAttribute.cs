using System;

namespace ServiceBroker.Infrastructure.Attributes.Metrics
{
    /// <summary>
    /// Marks a method whose duration the metrics aspect records; with no weaving it does nothing.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
    public class TimeAttribute : Attribute
    {
    }
}
