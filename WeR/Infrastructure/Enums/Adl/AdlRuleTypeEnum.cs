/*
 * Numbers the ADL rule kinds from 1, so the default 0 names none of them; values 1 to 17 have
 * aliases, while each value from 18 on has a single name.
 */
namespace WeR.Infrastructure.Enums.Adl
{
    /// <summary>
    /// The logical type of an ADL rule. One rule kind goes by three names: the one its rule class
    /// reports, the RuleFactory one (AdlRule...) and the config-file one; the three share a value.
    /// </summary>
    public enum AdlRuleTypeEnum
    {
        /// <summary>
        /// Every alias is assigned from its primary member rather than repeating the number, so
        /// changing a primary value moves its aliases with it.
        /// </summary>
        OutOfHome = 1,
        /// <summary>
        /// Because aliases share a value, ToString and Enum.GetName may return any of the names for
        /// that value, and parsing any alias yields the same number.
        /// </summary>
        AdlRuleOutOfHome = OutOfHome,

        OpenDoor = 2,
        AdlRuleOpenDoor = OpenDoor,
        DoorOpen = OpenDoor,

        Reported = 3,
        AdlRuleWandering = Reported,
        Wandering = Reported,

        VA_TYPE_PRESENCE = 4,
        AdlRulePresence = VA_TYPE_PRESENCE,
        Presence = VA_TYPE_PRESENCE,

        ExcessiveNumOfDetections = 5,
        AdlRuleExcessiveNumOfDetections = ExcessiveNumOfDetections,
        ExcessiveNumberOfDetections = ExcessiveNumOfDetections,

        UnexpectedPresence = 6,
        AdlRuleUnexpectedPresence = UnexpectedPresence,

        HighNumOfVisits = 7,
        AdlRuleHighNumOfVisits = HighNumOfVisits,
        HighNumberOfVisits = HighNumOfVisits,

        LongStay = 8,
        AdlRuleLongStay = LongStay,
        LongStayLocalTime = LongStay,

        ShortStay = 9,
        AdlRuleShortStay = ShortStay,
        ShortStayLocalTime = ShortStay,

        ShortStayBedroomBlockadeLogic = 10,
        AdlRuleShortStayBedroom = ShortStayBedroomBlockadeLogic,
        ShortStayBedroom = ShortStayBedroomBlockadeLogic,

        LowNumOfVisits = 11,
        AdlRuleLowNumOfVisits = LowNumOfVisits,
        LowNumberOfVisits = LowNumOfVisits,

        LowNumOfDetectionsType = 12,
        AdlRuleLowNumOfDetections = LowNumOfDetectionsType,
        LowNumberOfDetections = LowNumOfDetectionsType,

        NoActivityDetected = 13,
        AdlRuleNoActivityDetected = NoActivityDetected,

        Absent = 14,
        AdlRuleAbsent = Absent,

        Inactivity = 15,
        AdlRuleInactivity = Inactivity,

        SustainedActivity = 16,
        AdlRuleSustainedActivity = SustainedActivity,

        UnexpectedEntryExit = 17,
        AdlRuleUnexpectedEntryExit = UnexpectedEntryExit,
        UnexpectedExitEntry = UnexpectedEntryExit,

        /// <summary>
        /// From here on each value has one name; a new alias should be assigned from an existing
        /// member so that the value stays shared.
        /// </summary>
        PanelRuleDelayOoh = 18,
        Always = 19,
        PossibleFall = 20,
        BathroomSafeguard = 21,
        BedroomSafeguard = 22,
        NoPossibleMovement = 23,

        /// <summary>
        /// Values 24 to 39 continue the same numbering with upper-case names; a value cast in from
        /// outside, such as 40, is not a member, and Enum.IsDefined returns false for it.
        /// </summary>
        INACTIVITY_TIMEOUT = 24,
        LAST_ACTIVE_REPORT = 25,
        END_OF_CHARGE = 26,
        POSITION_REPORT = 27,
        GROUP_TIMER = 28,
        GROUP_FREQUENCY = 29,
        SCHEDULED_TIMER = 30,
        SCHEDULED_FREQUENCY = 31,
        INCOMING_MESSAGE = 32,
        INCOMING_CALL = 33,
        PRIORITY_CHANGE = 34,
        ACTIVITY_TIMEOUT_TIMER = 35,
        ACTIVITY_TIMEOUT_DISTANCE = 36,
        SMART_FREQ_ON_ACTIVITY_CHANGE = 37,
        SMART_FREQ_ON_ACTIVITY_STATE = 38,
        ALARM = 39
    }
}
