namespace LORRITOR.EventUploader.Formatters.Common.Model.Enums
{
    /// <summary>
    /// Reason a device gave for its last restart. Zero is Unknown, so an unset value reads as
    /// Unknown.
    /// </summary>
    public enum DeviceRestartReasonCodes
    {
        Unknown = 0,
        PowerUp = 1,
        /// <summary>
        /// Restarted by pressing the reset button or replacing the battery
        /// </summary>
        External = 2,
        /// <summary>
        /// Software triggered reset. For example, watchdog reset
        /// </summary>
        Software = 3,
        /// <summary>
        /// A brownout event (drop of the main supply voltage below a minimum threshold)
        /// </summary>
        Brownout = 4,
        /// <summary>
        /// Restarted by receiving a restart command from the control panel
        /// </summary>
        ResetCommand = 5
    }
}
