using System.Collections.Generic;
using WeR.Infrastructure.Enums.Adl;

namespace WeR.Infrastructure.Interfaces.Alerts
{
    /// <summary>
    /// Which open events of an account to close, and how the close is concluded. Each list that
    /// holds entries narrows the events closed.
    /// </summary>
    public class CloseEventsFilterParametersDto
    {
        public List<int> FilterEventCodes { get; set; } = new List<int>();
        public List<int> FilterEAlertTypeIds { get; set; } = new List<int>();
        public List<CloseEventAttributeFilterParameterDto> FilterAttirbutes { get; set; } = new List<CloseEventAttributeFilterParameterDto>();
        public CloseEventHandlingConclusionTypeEnum HandlingConclusion { get; set; }
    }
}
