/*
 * Holds a member's model metadata as plain settable properties: names, storage column and SQL
 * type, model-class mapping, default and allowed values, and flags for keys, requirements and
 * cloning. Nothing in this class checks or reads them.
 */
using System;

namespace WeR.Infrastructure.Attributes
{
    /// <summary>
    /// Model metadata of a member: its names, storage column and constraints.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public class AdlMdAttributeAttribute : Attribute
    {
        public string Name { get; set; }
        public string ColumnName { get; set; }
        public string InnerName { get; set; }
        public string AllowableValues { get; set; }
        public string DefaultValue { get; set; }
        public string Description { get; set; }
        public bool IsAssociation { get; set; }
        public bool IsClassCodeElement { get; set; }
        public bool IsCalculated { get; set; }
        public bool IsNotInCloning { get; set; }
        public bool IsPrimaryKey { get; set; }
        public bool IsReadOnly { get; set; }
        public bool IsRequired { get; set; }
        public bool IsSelectable { get; set; }
        public bool IsUnique { get; set; }
        public bool IsVirtual { get; set; }
        /// <summary>
        /// Left unset, MaxLength is 0.
        /// </summary>
        public int MaxLength { get; set; }
        public string ModelClass { get; set; }
        public string ModelClassField { get; set; }
        public string ModelClassFieldType { get; set; }
        public string SqlColumnType { get; set; }
    }
}
