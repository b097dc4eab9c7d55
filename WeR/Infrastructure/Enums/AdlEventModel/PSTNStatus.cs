namespace WeR.Infrastructure.Enums.AdlEventModel
{
    /// <summary>
    /// The state of a panel's telephone line, from one hex digit of the control panel status.
    /// </summary>
    public enum PSTNStatus
    {
        Unknown
    }
}
