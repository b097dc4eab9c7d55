using System;

namespace BL.PanelDetections.Aspects
{
    /// <summary>
    /// Marks a method whose parameters may be null, for the argument-checking aspect; with no
    /// weaving it does nothing.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
    public class NullableInputParamsAttribute : Attribute
    {
    }
}
