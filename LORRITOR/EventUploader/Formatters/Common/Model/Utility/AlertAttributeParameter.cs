/*
 * Pairs an alert attribute type with its value, which is held as a string.
 */
using WeR.Infrastructure.Enums;

namespace LORRITOR.EventUploader.Formatters.Common.Model.Utility
{
    public class AlertAttributeParameter
    {
        public AlertAttributeTypeEnum Name { get; set; }

        public string Value { get; set; }
    }
}
