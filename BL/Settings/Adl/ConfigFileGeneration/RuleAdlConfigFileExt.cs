using System;
using WeR.Infrastructure.Enums;
using WeR.Infrastructure.Enums.Adl;
using WeR.Infrastructure.Interfaces.ConfigurationFileCreation;
using Entites = WeR.Infrastructure.Entites;

namespace BL.Settings.Adl.ConfigFileGeneration;

/// <summary>
/// Operaciones de extension relacionadas con la generacion del fichero de configuracion ADL.
/// </summary>
public static class RuleAdlConfigFileExt
{
    /// <summary>
    /// Obtiene el Id de la actividad asociada.
    /// </summary>
    /// <param name="device">Regiatro sobre la que se ejecutara el metodo.</param>
    /// <returns>Id de la actividad asociada.</returns>
    public static int GetSecurityZoneActivityType(this AdlConfigFileDataDevice device)
    {
        // The activity is taken from the device record and filtered the same way as a bare
        // activity type.
        return GetSecurityZoneActivityType(device.ActivityType);
    }

    /// <summary>
    /// Obtiene el Id de la actividad para las zonas de seguridad.
    /// </summary>
    /// <param name="activityType">Actividad sobre la que se ejecutara el metodo.</param>
    /// <returns>Id de la actividad asociada.</returns>
    private static int GetSecurityZoneActivityType(this ActvtTypes activityType)
    {
        // Any activity that is not accepted below is written as Unknown rather than rejected.
        var sznActivityType = ActvtTypes.Unknown;
        // The range check depends on the declared order of ActvtTypes: every member declared
        // between Walk and Cycling passes through, so adding or reordering members changes which
        // activities reach the file. AtHome is the only value outside that range that is kept.
        if ((activityType >= ActvtTypes.Walk && activityType <= ActvtTypes.Cycling) || activityType == ActvtTypes.AtHome)
        {
            sznActivityType = activityType;
        }

        return (int)sznActivityType;
    }

    /// <summary>
    /// Obtiene el id del tipo de la regla a generar en el fichero de configuracion ADL.
    /// </summary>
    /// <param name="ruleType">Tipo de la regla sobre la que se ejecutara el metodo.</param>
    /// <returns>Id del tipo de la regla.</returns>
    public static int GetRuleConfigFileId(this AdlRuleTypeEnum ruleType)
    {
        var id = 0;
        // Several rule types share one file id, so the id alone cannot tell GROUP_TIMER from
        // GROUP_FREQUENCY, SCHEDULED_TIMER from SCHEDULED_FREQUENCY, and so on; the distinction
        // has to travel in other fields.
        switch (ruleType)
        {
            case AdlRuleTypeEnum.INACTIVITY_TIMEOUT:
                id = 12;
                break;
            case AdlRuleTypeEnum.LAST_ACTIVE_REPORT:
                id = 13;
                break;
            case AdlRuleTypeEnum.END_OF_CHARGE:
                id = 11;
                break;
            case AdlRuleTypeEnum.POSITION_REPORT:
                // POSITION_REPORT is given 0 explicitly, which is the same value as the initial
                // id.
                id = 0;
                break;
            case AdlRuleTypeEnum.GROUP_TIMER:
            case AdlRuleTypeEnum.GROUP_FREQUENCY:
                id = 3;
                break;
            case AdlRuleTypeEnum.SCHEDULED_TIMER:
            case AdlRuleTypeEnum.SCHEDULED_FREQUENCY:
                id = 7;
                break;
            case AdlRuleTypeEnum.INCOMING_MESSAGE:
                id = 9;
                break;
            case AdlRuleTypeEnum.INCOMING_CALL:
                id = 8;
                break;
            case AdlRuleTypeEnum.PRIORITY_CHANGE:
                id = 10;
                break;
            case AdlRuleTypeEnum.ACTIVITY_TIMEOUT_TIMER:
            case AdlRuleTypeEnum.ACTIVITY_TIMEOUT_DISTANCE:
                id = 6;
                break;
            case AdlRuleTypeEnum.SMART_FREQ_ON_ACTIVITY_CHANGE:
            case AdlRuleTypeEnum.SMART_FREQ_ON_ACTIVITY_STATE:
                id = 2;
                break;
            case AdlRuleTypeEnum.ALARM:
                id = 5;
                break;

            // ADL rules: low number of detections and possible fall share the analytics engine's
            // ids of low activity (2) and possible fall (4).
            case AdlRuleTypeEnum.OpenDoor:
                id = 1;
                break;
            case AdlRuleTypeEnum.LowNumOfDetectionsType:
                id = 2;
                break;
            case AdlRuleTypeEnum.Reported:
                id = 3;
                break;
            case AdlRuleTypeEnum.PossibleFall:
                id = 4;
                break;
            case AdlRuleTypeEnum.VA_TYPE_PRESENCE:
                id = 5;
                break;
            case AdlRuleTypeEnum.ExcessiveNumOfDetections:
                id = 6;
                break;
            case AdlRuleTypeEnum.UnexpectedPresence:
                id = 7;
                break;
            case AdlRuleTypeEnum.HighNumOfVisits:
                id = 8;
                break;
            case AdlRuleTypeEnum.LongStay:
                id = 9;
                break;
            case AdlRuleTypeEnum.ShortStay:
                id = 10;
                break;
            case AdlRuleTypeEnum.ShortStayBedroomBlockadeLogic:
                id = 11;
                break;
            case AdlRuleTypeEnum.LowNumOfVisits:
                id = 12;
                break;
            case AdlRuleTypeEnum.NoActivityDetected:
                id = 13;
                break;
            case AdlRuleTypeEnum.Absent:
                id = 14;
                break;
            case AdlRuleTypeEnum.Inactivity:
                id = 15;
                break;
            case AdlRuleTypeEnum.SustainedActivity:
                id = 16;
                break;
            case AdlRuleTypeEnum.UnexpectedEntryExit:
                id = 17;
                break;
            case AdlRuleTypeEnum.BathroomSafeguard:
                id = 18;
                break;
            case AdlRuleTypeEnum.BedroomSafeguard:
                id = 19;
                break;
            case AdlRuleTypeEnum.NoPossibleMovement:
                id = 20;
                break;

            // Unlike the activity mapping, an unlisted rule type throws, so a new AdlRuleTypeEnum
            // member fails file generation until it gets an id here.
            default:
                throw new ArgumentOutOfRangeException(nameof(ruleType), ruleType, default);
        }

        return id;
    }

    /// <summary>
    /// Obtiene la granularidad de la duracion de la regla en el fichero de configuracion ADL.
    /// </summary>
    /// <param name="ruleType">Tipo de la regla sobre la que se ejecutara el metodo.</param>
    /// <returns>Granularidad de la duracion de la regla.</returns>
    public static int GetRuleDurationStep(this AdlRuleTypeEnum ruleType)
    {
        // Durations are expressed in multiples of this step; for example, 30 with step 5 stays 30,
        // while a step of 1 allows any whole value.
        switch (ruleType)
        {
            case AdlRuleTypeEnum.INACTIVITY_TIMEOUT:
            case AdlRuleTypeEnum.LAST_ACTIVE_REPORT:
            case AdlRuleTypeEnum.POSITION_REPORT:
            case AdlRuleTypeEnum.PRIORITY_CHANGE:
            case AdlRuleTypeEnum.INCOMING_MESSAGE:
            case AdlRuleTypeEnum.INCOMING_CALL:
            case AdlRuleTypeEnum.END_OF_CHARGE:
                return 5;

            case AdlRuleTypeEnum.ALARM:
                return 1;

            // Unlisted rule types, including new ones, get a step of 1 instead of an error.
            default:
                return 1;
        }
    }

    public static int ToConfigFileDaysOfWeekValue(this AdlRuleDayOfWeekEnum daysOfWeek)
    {
        // Each weekday bit is tested separately and mapped to the config-file enum's own bit, so
        // the two enums never need matching numeric values. A combination maps to the union of its
        // days; an empty input returns the NONE value.
        var confiFileDaysOfWeek = Entites.ConfigFileGeneration.AdlConfigFileDaysOfWeekEnum.NONE;

        if (
            (daysOfWeek & AdlRuleDayOfWeekEnum.SUNDAY) ==
            AdlRuleDayOfWeekEnum.SUNDAY)
        {
            confiFileDaysOfWeek = Entites.ConfigFileGeneration.AdlConfigFileDaysOfWeekEnum.SUNDAY;
        }

        if (
            (daysOfWeek & AdlRuleDayOfWeekEnum.SATURDAY) ==
            AdlRuleDayOfWeekEnum.SATURDAY)
        {
            confiFileDaysOfWeek = confiFileDaysOfWeek | Entites.ConfigFileGeneration.AdlConfigFileDaysOfWeekEnum.SATURDAY;
        }

        if (
            (daysOfWeek & AdlRuleDayOfWeekEnum.FRIDAY) ==
            AdlRuleDayOfWeekEnum.FRIDAY)
        {
            confiFileDaysOfWeek = confiFileDaysOfWeek | Entites.ConfigFileGeneration.AdlConfigFileDaysOfWeekEnum.FRIDAY;
        }

        if (
            (daysOfWeek & AdlRuleDayOfWeekEnum.THURSDAY) ==
            AdlRuleDayOfWeekEnum.THURSDAY)
        {
            confiFileDaysOfWeek = confiFileDaysOfWeek | Entites.ConfigFileGeneration.AdlConfigFileDaysOfWeekEnum.THURSDAY;
        }

        if (
            (daysOfWeek & AdlRuleDayOfWeekEnum.WEDNESDAY) ==
            AdlRuleDayOfWeekEnum.WEDNESDAY)
        {
            confiFileDaysOfWeek = confiFileDaysOfWeek | Entites.ConfigFileGeneration.AdlConfigFileDaysOfWeekEnum.WEDNESDAY;
        }

        if (
            (daysOfWeek & AdlRuleDayOfWeekEnum.TUESDAY) ==
            AdlRuleDayOfWeekEnum.TUESDAY)
        {
            confiFileDaysOfWeek = confiFileDaysOfWeek | Entites.ConfigFileGeneration.AdlConfigFileDaysOfWeekEnum.TUESDAY;
        }

        if (
            (daysOfWeek & AdlRuleDayOfWeekEnum.MONDAY) ==
            AdlRuleDayOfWeekEnum.MONDAY)
        {
            confiFileDaysOfWeek = confiFileDaysOfWeek | Entites.ConfigFileGeneration.AdlConfigFileDaysOfWeekEnum.MONDAY;
        }

        return (int)confiFileDaysOfWeek;
    }
}
