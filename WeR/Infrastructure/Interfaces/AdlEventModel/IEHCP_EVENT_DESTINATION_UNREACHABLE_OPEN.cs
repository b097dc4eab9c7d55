using WeR.Infrastructure.Enums.AdlEventModel;

namespace WeR.Infrastructure.Interfaces.AdlEventModel
{
    /// <summary>
    /// The EhcpEventDestinationUnreachableOpen panel event.
    /// </summary>
    public interface IEHCP_EVENT_DESTINATION_UNREACHABLE_OPEN : IEHCP_EVENT_MESSAGE, IEHCP_Event_AttributeKeeper
    {
        /// <summary>
        /// The kind of destination comes from DestinationUnreachableDestinationTypesEnum, the same
        /// enum its restore event uses.
        /// </summary>
        DestinationUnreachableDestinationTypesEnum DestinationType { get; set; }
    }
}
