/*
 * Declares two integer-backed enumerations: one of two device families and one of rule kinds.
 */
namespace BL.Settings.Adl.ConfigFileGeneration;

public enum ConfigFileExternalFileJsonBodyDeviceFamilyTypeEnum
{
    /// <summary>
    /// Numbering starts at 1, so SafetyAndSosDevices is 2 and no member has the default value 0.
    /// </summary>
    ActivitySensors = 1,
    SafetyAndSosDevices,
}

public enum ConfigFileExternalFileJsonBodyRuleTypeEnum
{
    /// <summary>
    /// With no explicit values, numbering starts at 0 here, making LowNumOfDetectionsWithPresence
    /// 22. Inserting a member shifts every later value.
    /// </summary>
    Wandering,
    OutOfHome,
    UnexpectedEntryExit,
    DoorOpen,
    Presence,
    ExcessiveNumOfDetections,
    UnexpectedPresence,
    HighNumOfVisits,
    LongStay,
    ShortStay,
    ShortStayBedroom,
    LowNumOfVisits,
    LowNumOfDetections,
    NoActivityDetected,
    Absent,
    Inactivity,
    SustainedActivity,
    PossibleFall,
    LowActivity,
    ExcessiveNumOfDetectionsWithPresence,
    HighNumOfVisitsWithPresence,
    LowNumOfVisitsWithPresence,
    LowNumOfDetectionsWithPresence
}
