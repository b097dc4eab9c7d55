using System;

namespace ServiceBroker.Infrastructure.Attributes.Metrics
{
    /// <summary>
    /// Marks a method whose calls the metrics aspect counts; with no weaving it does nothing.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
    public class CountInvocationsAttribute : Attribute
    {
    }
}
