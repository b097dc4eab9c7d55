namespace LORRITOR.Bumblebee.Common.Types
{
    /// <summary>
    /// The numeric values are the wire codes, so the order is not On/Off.
    /// </summary>
    public enum CallButtonLEDStatus
    {
        //byte: 5 Call buttons LED-Status (0-On,1-Off,2-Blinking,3-Status Information)
        On = 0,
        Off = 1,
		Blink = 2,
		StatusInformation = 3
    }
}
