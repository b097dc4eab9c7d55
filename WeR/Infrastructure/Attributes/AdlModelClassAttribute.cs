using System;

namespace WeR.Infrastructure.Attributes
{
    /// <summary>
    /// Model metadata of a class: its model name, parent and what the model generator produces
    /// from it. Read by no code at run time.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class AdlModelClassAttribute : Attribute
    {
        public AdlModelClassAttribute(string name)
        {
            Name = name;
        }

        public string Name { get; }
        public Type ParentClass { get; set; }
        public string DefaultCategoryCode { get; set; }
        public string DefaultQuickDescription { get; set; }
        public bool GenerateInterface { get; set; }
        public bool GenerateOrmClass { get; set; }
        public bool GenerateServiceClasses { get; set; }
        public bool GenerateSerializables { get; set; }
        public bool GenerateValueObjects { get; set; }
    }
}
