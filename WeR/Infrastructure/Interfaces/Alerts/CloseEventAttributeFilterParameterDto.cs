using WeR.Infrastructure.Enums;

namespace WeR.Infrastructure.Interfaces.Alerts
{
    /// <summary>
    /// Closes only events that carry this attribute with this value.
    /// </summary>
    public class CloseEventAttributeFilterParameterDto
    {
        public AlertAttributeTypeEnum Type { get; set; }
        public string Value { get; set; }
    }
}
