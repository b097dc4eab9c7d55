using WeR.Infrastructure.Enums;

namespace WeR.Infrastructure.Interfaces.Alerts
{
    /// <summary>
    /// An event passes when it holds the attribute with this value.
    /// </summary>
    public class CloseEventAttributeFilterParameterDto
    {
        public AlertAttributeTypeEnum Type { get; set; }

        public string Value { get; set; }
    }
}
