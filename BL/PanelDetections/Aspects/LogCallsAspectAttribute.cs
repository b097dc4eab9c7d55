using System;

namespace BL.PanelDetections.Aspects
{
    /// <summary>
    /// Marks a class whose calls the logging aspect records; with no weaving it does nothing.
    /// </summary>
    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public class LogCallsAspectAttribute : Attribute
    {
    }
}
