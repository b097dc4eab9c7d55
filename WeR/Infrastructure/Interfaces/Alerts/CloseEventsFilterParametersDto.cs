using System.Collections.Generic;
using WeR.Infrastructure.Enums;

namespace WeR.Infrastructure.Interfaces.Alerts
{
    /// <summary>
    /// Which of an account's open events to close: every filter left empty lets all pass.
    /// </summary>
    public class CloseEventsFilterParametersDto
    {
        public List<int> FilterEventCodes { get; set; } = new List<int>();

        public List<int> FilterEAlertTypeIds { get; set; } = new List<int>();

        public List<CloseEventAttributeFilterParameterDto> FilterAttirbutes { get; set; } = new List<CloseEventAttributeFilterParameterDto>();

        public CloseEventHandlingConclusionTypeEnum HandlingConclusion { get; set; }
    }
}
