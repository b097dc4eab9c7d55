namespace WeR.Infrastructure.Interfaces.AdlEventModel
{
    /// <summary>
    /// The EHCP_Mobile_Phone_Number_Provisioning_Fail panel event.
    /// </summary>
    public interface IEHCP_Mobile_Phone_Number_Provisioning_Fail : IEHCP_EVENT_MESSAGE
    {
        string NewPhoneNumber { get; set; }
    }
}
