using System;

namespace WeR.Infrastructure.Attributes
{
    /// <summary>
    /// Model metadata: the category of a model class.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class ModelClassCategoryAttribute : Attribute
    {
        public ModelClassCategory Category { get; set; }
    }
}
