namespace WeR.Infrastructure.Enums
{
    /// <summary>
    /// The type of a panel, as the message header and the account store give it.
    /// </summary>
    public enum PanelDeviceTypes
    {
        Generic,
        ControlPanel,
        Control_101_C7000,
        Virtual
    }
}
