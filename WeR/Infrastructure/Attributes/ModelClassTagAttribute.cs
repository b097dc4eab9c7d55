using System;

namespace WeR.Infrastructure.Attributes
{
    /// <summary>
    /// Model metadata: one tag of a model class.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class ModelClassTagAttribute : Attribute
    {
        public ModelClassTag Tag { get; set; }
    }
}
