using System;

namespace WeR.Infrastructure.Attributes.Validations
{
    /// <summary>
    /// Marks a member that must hold a value, with the message to give when it does not.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public class RequiredAttribute : Attribute
    {
        public string ErrorMessage { get; set; }
    }
}
