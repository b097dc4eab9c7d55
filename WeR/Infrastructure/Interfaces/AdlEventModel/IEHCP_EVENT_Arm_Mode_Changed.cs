namespace WeR.Infrastructure.Interfaces.AdlEventModel
{
    /// <summary>
    /// The EHCP_EVENT_Arm_Mode_Changed panel event.
    /// </summary>
    public interface IEHCP_EVENT_Arm_Mode_Changed : IEHCP_EVENT_MESSAGE, IEHCP_Event_AttributeKeeper
    {
    }
}
