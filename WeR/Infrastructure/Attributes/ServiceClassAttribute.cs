using System;

namespace WeR.Infrastructure.Attributes
{
    /// <summary>
    /// Marks a class whose public methods are offered as a service.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class ServiceClassAttribute : Attribute
    {
    }
}
