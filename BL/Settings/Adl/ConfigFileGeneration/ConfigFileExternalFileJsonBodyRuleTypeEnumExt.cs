/*
 * Translates rule names from config-file JSON into config-file rule types, and those types into
 * ADL rule types, as two extension methods that can be chained. The string step picks a variant
 * from a numeric threshold and the panel service package, and the enum step maps only the plain
 * variants. So a name can resolve to a config-file type that still yields null as an ADL type.
 * Both methods are pure and keep no state.
 */
#pragma warning disable CA2255
using System;
using LORRITOR.Zeus.Core.Model.Enums;
using WeR.Infrastructure.Enums.Adl;

namespace BL.Settings.Adl.ConfigFileGeneration
{
    public static class ConfigFileExternalFileJsonBodyRuleTypeEnumExt
    {
        /// <summary>
        /// Maps each handled config-file rule type to its ADL counterpart with a single switch, and
        /// falls through to null for any value without a case.
        /// </summary>
        public static AdlRuleTypeEnum? ToAdlRuleTypeEnum(this ConfigFileExternalFileJsonBodyRuleTypeEnum configFileRuleType)
        {
            // Starts as null so that unlisted values return null instead of throwing. These
            // include ExcessiveNumOfDetectionsWithPresence, HighNumOfVisitsWithPresence,
            // LowNumOfVisitsWithPresence, LowNumOfDetectionsWithPresence, LowActivity and
            // PossibleFall.
            AdlRuleTypeEnum? retVal = null;
            switch (configFileRuleType)
            {
                case ConfigFileExternalFileJsonBodyRuleTypeEnum.Wandering:
                    retVal = AdlRuleTypeEnum.Wandering;
                    break;
                case ConfigFileExternalFileJsonBodyRuleTypeEnum.OutOfHome:
                    retVal = AdlRuleTypeEnum.OutOfHome;
                    break;
                // The ADL name reverses the word order (ExitEntry) relative to the config-file
                // name, so a plain name-based mapping would not match here.
                case ConfigFileExternalFileJsonBodyRuleTypeEnum.UnexpectedEntryExit:
                    retVal = AdlRuleTypeEnum.UnexpectedExitEntry;
                    break;
                case ConfigFileExternalFileJsonBodyRuleTypeEnum.DoorOpen:
                    retVal = AdlRuleTypeEnum.DoorOpen;
                    break;
                case ConfigFileExternalFileJsonBodyRuleTypeEnum.Presence:
                    retVal = AdlRuleTypeEnum.Presence;
                    break;
                case ConfigFileExternalFileJsonBodyRuleTypeEnum.ExcessiveNumOfDetections:
                    retVal = AdlRuleTypeEnum.ExcessiveNumberOfDetections;
                    break;
                case ConfigFileExternalFileJsonBodyRuleTypeEnum.UnexpectedPresence:
                    retVal = AdlRuleTypeEnum.UnexpectedPresence;
                    break;
                case ConfigFileExternalFileJsonBodyRuleTypeEnum.HighNumOfVisits:
                    retVal = AdlRuleTypeEnum.HighNumberOfVisits;
                    break;
                // Both stay types map to the LocalTime forms of the ADL enum rather than to
                // members with the same name.
                case ConfigFileExternalFileJsonBodyRuleTypeEnum.LongStay:
                    retVal = AdlRuleTypeEnum.LongStayLocalTime;
                    break;
                case ConfigFileExternalFileJsonBodyRuleTypeEnum.ShortStay:
                    retVal = AdlRuleTypeEnum.ShortStayLocalTime;
                    break;
                case ConfigFileExternalFileJsonBodyRuleTypeEnum.ShortStayBedroom:
                    retVal = AdlRuleTypeEnum.ShortStayBedroom;
                    break;
                case ConfigFileExternalFileJsonBodyRuleTypeEnum.LowNumOfVisits:
                    retVal = AdlRuleTypeEnum.LowNumberOfVisits;
                    break;
                case ConfigFileExternalFileJsonBodyRuleTypeEnum.LowNumOfDetections:
                    retVal = AdlRuleTypeEnum.LowNumberOfDetections;
                    break;
                case ConfigFileExternalFileJsonBodyRuleTypeEnum.NoActivityDetected:
                    retVal = AdlRuleTypeEnum.NoActivityDetected;
                    break;
                case ConfigFileExternalFileJsonBodyRuleTypeEnum.Absent:
                    retVal = AdlRuleTypeEnum.Absent;
                    break;
                case ConfigFileExternalFileJsonBodyRuleTypeEnum.Inactivity:
                    retVal = AdlRuleTypeEnum.Inactivity;
                    break;
                case ConfigFileExternalFileJsonBodyRuleTypeEnum.SustainedActivity:
                    retVal = AdlRuleTypeEnum.SustainedActivity;
                    break;
            }

            return retVal;
        }

        /// <summary>
        /// Parses a rule name by comparing the whole string against each known name in turn.
        /// Matching uses the invariant culture and ignores case, so "shortstay" matches ShortStay
        /// but not ShortStayBedroom. A name that matches nothing returns null. A null value throws
        /// NullReferenceException, because Equals is called on it.
        /// </summary>
        public static ConfigFileExternalFileJsonBodyRuleTypeEnum? ToConfigFileExternalFileJsonBodyRuleTypeEnum(this string value, int thresholdValue, PanelServicePackages panelServicePackage)
        {
            ConfigFileExternalFileJsonBodyRuleTypeEnum? retVal = null;
            if (value.Equals("DoorOpen", StringComparison.InvariantCultureIgnoreCase))
            {
                retVal = ConfigFileExternalFileJsonBodyRuleTypeEnum.DoorOpen;
            }
            else if (value.Equals("Wandering", StringComparison.InvariantCultureIgnoreCase))
            {
                retVal = ConfigFileExternalFileJsonBodyRuleTypeEnum.Wandering;
            }
            else if (value.Equals("ExcessiveNumberOfDetections", StringComparison.InvariantCultureIgnoreCase))
            {
                // A threshold of exactly 0 gives the plain type, and any other value, negative
                // ones included, gives the WithPresence type. For example, threshold 5 yields
                // ExcessiveNumOfDetectionsWithPresence, which ToAdlRuleTypeEnum then turns into
                // null.
                retVal = thresholdValue == 0 ? ConfigFileExternalFileJsonBodyRuleTypeEnum.ExcessiveNumOfDetections : ConfigFileExternalFileJsonBodyRuleTypeEnum.ExcessiveNumOfDetectionsWithPresence;
            }
            else if (value.Equals("HighNumberOfDetections", StringComparison.InvariantCultureIgnoreCase))
            {
                // The name HighNumberOfDetections resolves to the HighNumOfVisits types, and its
                // threshold test works like the one above: 0 gives the plain type.
                retVal = thresholdValue == 0 ? ConfigFileExternalFileJsonBodyRuleTypeEnum.HighNumOfVisits : ConfigFileExternalFileJsonBodyRuleTypeEnum.HighNumOfVisitsWithPresence;
            }
            else if (value.Equals("LongStay", StringComparison.InvariantCultureIgnoreCase))
            {
                retVal = ConfigFileExternalFileJsonBodyRuleTypeEnum.LongStay;
            }
            else if (value.Equals("ShortStay", StringComparison.InvariantCultureIgnoreCase))
            {
                retVal = ConfigFileExternalFileJsonBodyRuleTypeEnum.ShortStay;
            }
            else if (value.Equals("ShortStayBedroom", StringComparison.InvariantCultureIgnoreCase))
            {
                retVal = ConfigFileExternalFileJsonBodyRuleTypeEnum.ShortStayBedroom;
            }
            else if (value.Equals("LowNumberOfVisits", StringComparison.InvariantCultureIgnoreCase))
            {
                // The test is the reverse of the detection rules above. Only a threshold of
                // exactly 1 selects WithPresence, and 0 or 2 give the plain LowNumOfVisits.
                retVal = thresholdValue == 1 ? ConfigFileExternalFileJsonBodyRuleTypeEnum.LowNumOfVisitsWithPresence : ConfigFileExternalFileJsonBodyRuleTypeEnum.LowNumOfVisits;
            }
            else if (value.Equals("LowNumberOfDetections", StringComparison.InvariantCultureIgnoreCase))
            {
                // For the Pro package, the threshold is ignored and the result is always
                // LowActivity. Every other package uses the threshold test below.
                if (panelServicePackage == PanelServicePackages.Pro)
                {
                    retVal = ConfigFileExternalFileJsonBodyRuleTypeEnum.LowActivity;
                }
                else
                {
                    // As with LowNumberOfVisits, only a threshold of 1 gives the WithPresence
                    // variant.
                    retVal = thresholdValue == 1 ? ConfigFileExternalFileJsonBodyRuleTypeEnum.LowNumOfDetectionsWithPresence : ConfigFileExternalFileJsonBodyRuleTypeEnum.LowNumOfDetections;
                }
            }
            else if (value.Equals("Inactivity", StringComparison.InvariantCultureIgnoreCase))
            {
                retVal = ConfigFileExternalFileJsonBodyRuleTypeEnum.Inactivity;
            }
            else if (value.Equals("UnexpectedEntryExit", StringComparison.InvariantCultureIgnoreCase))
            {
                retVal = ConfigFileExternalFileJsonBodyRuleTypeEnum.UnexpectedEntryExit;
            }
            else if (value.Equals("SustainedActivity", StringComparison.InvariantCultureIgnoreCase))
            {
                retVal = ConfigFileExternalFileJsonBodyRuleTypeEnum.SustainedActivity;
            }
            else if (value.Equals("OutOfHome", StringComparison.InvariantCultureIgnoreCase))
            {
                retVal = ConfigFileExternalFileJsonBodyRuleTypeEnum.OutOfHome;
            }
            else if (value.Equals("PossibleFall", StringComparison.InvariantCultureIgnoreCase))
            {
                retVal = ConfigFileExternalFileJsonBodyRuleTypeEnum.PossibleFall;
            }

            // Holds the type of the first name that matched, or null when no name did. Because
            // each test compares the full string, at most one branch can match.
            return retVal;
        }
    }
}
