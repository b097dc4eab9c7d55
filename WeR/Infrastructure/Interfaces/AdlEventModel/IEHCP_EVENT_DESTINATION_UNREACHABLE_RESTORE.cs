using WeR.Infrastructure.Enums.AdlEventModel;

namespace WeR.Infrastructure.Interfaces.AdlEventModel
{
    /// <summary>
    /// The EhcpEventDestinationUnreachableRestore panel event.
    /// </summary>
    public interface IEHCP_EVENT_DESTINATION_UNREACHABLE_RESTORE : IEHCP_EVENT_MESSAGE, IEHCP_Event_AttributeKeeper
    {
        /// <summary>
        /// Uses the same DestinationUnreachableDestinationTypesEnum as the open event, so an open
        /// and its restore share one destination type field.
        /// </summary>
        DestinationUnreachableDestinationTypesEnum DestinationType { get; set; }
    }
}
