namespace WeR.Infrastructure.Enums
{
    /// <summary>
    /// Why a panel's communication channel failed, as the panel sends it in one hex byte.
    /// </summary>
    public enum CommunicationChannelFaultReasons
    {
        NoLink,
        SimLock,
        WrongPassword
    }
}
