namespace BL.PanelDetections.Alert;

using System;
using WeR.Infrastructure.Enums.AdlEventModel;
using WeR.Infrastructure.Interfaces.AdlEventModel;
using WeR.Infrastructure.Enums;

/// <summary>
/// Device status info from a device based it uses the V3 Device Status
/// </summary>
[Serializable]
public class DeviceStatusInfoIt3 : IDeviceStatusInfoIt3
{
    /// <summary>
    /// the serial number of the device
    /// </summary>
    public int DeviceId { get; set; }

    /// <summary>
    /// device family
    /// </summary>
    public DeviceFamily Family { get; set; }

    /// <summary>
    /// is the device tampered
    /// </summary>
    public bool IsTampered { get; set; }

    /// <summary>
    /// gets the battery status
    /// </summary>
    public BatteryStatus IsBatteryLow { get; set; }

    /// <summary>
    /// gets the external power status
    /// </summary>
    public ExternalPowerStatusTypes ExternalPowerStatus { get; set; }

    /// <summary>
    /// RF Level (how strong the device signal can get delivered to the panel).
    /// </summary>
    public int? RFLevel { get; set; }


    /// <summary>
    /// battery level
    /// </summary>
    public int? BatteryLevel { get; set; }


    /// <summary>
    /// Device temperature
    /// </summary>
    public int? DeviceTemperature { get; set; }

    /// <summary>
    /// This value can only change while the sensor is sending an alarm or a low battery level
    /// </summary>
    public int? BatteryLevelWithoutLoad { get;set; }

    /// <summary>
    /// Message received from the device
    /// </summary>
    public string CurrentMessageForDevice { get; set; }

    /// <summary>
    /// default ctor
    /// </summary>
    public DeviceStatusInfoIt3()
    {
        Family = DeviceFamily.PowerMaster33_Uploadv6_Keypad;
        DeviceId = 0;
        IsTampered = false;
        IsBatteryLow = BatteryStatus.NA;
        ExternalPowerStatus = ExternalPowerStatusTypes.NA;
        RFLevel = null;
        BatteryLevel = null;
        BatteryLevelWithoutLoad = null;
        CurrentMessageForDevice = string.Empty;
    }

    /// <summary>
    /// ctor which parses string to DeviceStatusInfoIt3
    /// </summary>
    /// <param name="fromMsg">The developer is responsible to ensure the string is in the correct format: DDSNNPFSSBBLLBBLLBBLLTT</param>
    public DeviceStatusInfoIt3(string fromMsg) : this()
    {
        // Runs after this() has set the defaults, so a null or empty message leaves every field at
        // those defaults.
        FromMessage(fromMsg);
    }

    /// <summary>
    /// parses the string and sets the values of the class
    /// </summary>
    /// <param name="msg">The developer is responsible to ensure msg is in the correct format: DDSNNPFSSBBLLBBLLBBLLTT</param>
    public void FromMessage(string msg)
    {
        // Null or empty input is ignored rather than rejected.
        if (!string.IsNullOrEmpty(msg))
        {
            // Offsets read 13 characters: family 1, device id 2, tamper 1, power 1, then four
            // 2-character hex levels for RF, battery, battery without load and temperature. A
            // shorter message throws from Substring, and non-digit text throws from int.Parse.
            Family = (DeviceFamily)int.Parse(msg.Substring(0, 1));
            DeviceId = int.Parse(msg.Substring(1, 2));
            // Only the character "1" counts as tampered; any other character reads as not
            // tampered.
            IsTampered = msg.Substring(3, 1) == "1";
            var powerStatus = int.Parse(msg.Substring(4, 1));
            // The power digit packs two values: the remainder by 4 is the battery status and the
            // quotient is the external power status. For example, 6 gives battery status 2 and
            // external power status 1.
            IsBatteryLow = (BatteryStatus)(powerStatus % 4);
            ExternalPowerStatus = (ExternalPowerStatusTypes)(powerStatus / 4);
            RFLevel = PanelEventHexParserHelper.ParseHexLevel(msg.Substring(5, 2));
            BatteryLevel = PanelEventHexParserHelper.ParseHexLevel(msg.Substring(7, 2));
            BatteryLevelWithoutLoad = PanelEventHexParserHelper.ParseHexLevel(msg.Substring(9, 2));
            DeviceTemperature = PanelEventHexParserHelper.ParseHexLevel(msg.Substring(11, 2));
            // Stored last, so it is set only when every field above parsed without throwing.
            CurrentMessageForDevice = msg;
        }
    }

}
