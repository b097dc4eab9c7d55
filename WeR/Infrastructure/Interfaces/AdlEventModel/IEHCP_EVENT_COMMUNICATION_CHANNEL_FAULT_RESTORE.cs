using WeR.Infrastructure.Enums;

namespace WeR.Infrastructure.Interfaces.AdlEventModel
{
    /// <summary>
    /// The EHCP_EVENT_COMMUNICATION_CHANNEL_FAULT_RESTORE panel event.
    /// </summary>
    public interface IEHCP_EVENT_COMMUNICATION_CHANNEL_FAULT_RESTORE : IEHCP_EVENT_MESSAGE, IEHCP_Event_AttributeKeeper
    {
        /// <summary>
        /// Matches the channel fault event member for member, except that LinkRestoreTime takes the
        /// place of LinkFailureTime. Both events use the same channel and reason enums.
        /// </summary>
        PanelCommunicationModuleTypes Channel { get; set; }
        CommunicationChannelFaultReasons Reason { get; set; }
        int TimeSinceFailure { get; set; }
        DateTime LinkRestoreTime { get; set; }
    }
}
