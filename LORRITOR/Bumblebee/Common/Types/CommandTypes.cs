/*
 * Groups several small enums for command parameters, each with explicit numbers.
 */
namespace LORRITOR.Bumblebee.Common.Types
{
    public enum DetectionProgramMode{
        /// <summary>
        /// The values are decimal numbers laid out like two flags, tens for radio and units for
        /// GSM: 11 is both on, 10 radio only, 1 GSM only.
        /// </summary>
        RadioAndGsmDeactivated= 0,
        OnlyGsmActive=1 ,
        OnlyRadioActive=10,
        RadioAndGsmActivated = 11
    }

    public enum DispatchProgrammingType
    {
        LocalSerial = 1,
        RemotePOSESO = 2,
        RemoteCMS = 3,
        LearnInPanel = 4
    }

    public enum EmployeeControlType
    {
        Unknown = 0,
        Entry = 1,
        Exit = 2
    }

    public enum DTMFCodeActionType
    {
        /// <summary>
        /// Here Modified is 1, whereas ActionType uses 2 for Modified.
        /// </summary>
        Consult = 0,
        Modified = 1
    }

    public enum FaultSupervisionType
    {
        PSTN = 1,
        GSM_VOICE = 2,
        GSM_SMS = 3,
        GPRS = 4,
        GSM_DATA = 5
    }

    /// <summary>
    /// Values 1 to 7 select which count is requested.
    /// </summary>
    public enum GetNumberOfDevicesType
    {
        IntrusionDevices = 1,
        UserDevices = 2,
        HomeAutomationDevices = 3,
        UsersProgrammed = 4,
        IncomingNumbers = 5,
        OutgoingNumbers = 6,
        TagsProgrammed = 7
    }

    public enum HomeAutomationStatus 
    {
        //byte: 26 Home Automation status (0-Activate, 1-ON, 2-OFF)
        Activate = 0,
        On = 1,
        Off = 2
    }

    public enum HomeDeviceActionType
    {
        /// <summary>
        /// Consult is 0 and Null is 1, so the switching actions start at 2.
        /// </summary>
        Consult = 0,
        Null = 1,
        On = 2,
        Off = 3,
        Toggle = 4,
        PulseUp = 5,
        PulseDown = 6
    }
}
