/*
 * Turns a server message's event code into the event type used by the events API. The code string
 * is first parsed into an EHCP_EVENT member, then a switch maps that member to an API type. The
 * mapping is many-to-one in places, folding several source events into one type, and it renames
 * others. An event without a case throws instead of falling back, so callers must expect an
 * exception for unsupported or unparsable codes.
 */
using System;
using LORRITOR.EventUploader.Formatters.Common.Model.Enums;
using ServiceBroker.Infrastructure.Interfaces.Payloads;
using WeR.Infrastructure.Enums.AdlEventModel;

namespace LORRITOR.EventUploader.Formatters.Common.Utilities
{
    public static class ExtentionMethods
    {
        public static EventTypes GetEventType(this IEupSubscriberManagerInternalServerMessagePayload message)
        {
            // Enum.Parse is case-sensitive and accepts either a member name or a numeric string.
            // An unknown name throws ArgumentException, while a number outside the enum parses
            // fine and then reaches the default branch of the switch.
            EHCP_EVENT alarmDataToBeSendToLORRITOR = (EHCP_EVENT)Enum.Parse(typeof(EHCP_EVENT), message.EventCode);

            return ConvertFromCareTypeToEventsApiType(alarmDataToBeSendToLORRITOR);
        }

        /// <summary>
        /// Each case returns directly, so the order of the cases does not matter. Every input ends
        /// either in a return or in the throw at the bottom.
        /// </summary>
        private static EventTypes ConvertFromCareTypeToEventsApiType(EHCP_EVENT ehcpEvent)
        {

            switch (ehcpEvent)
            {
                // All six panic variants collapse into one panic type, so the result alone does
                // not show which source raised it.
                case EHCP_EVENT.Emergency_Panic_Alarm:
                case EHCP_EVENT.VPD_Alarm_Activation_Internal:
                case EHCP_EVENT.Emergency_Panic_Alarm_From_Wireless_Device:
                case EHCP_EVENT.Emergency_Panic_Alarm_From_Wireless_Device_Wimo:
                case EHCP_EVENT.VoicePanicAlarm:
                case EHCP_EVENT.ActivePendantPressed:
                    return EventTypes.Emergency_Panic_Alarm;

                // Alarm and reset pairs map one to one, and a reset stays its own type rather than
                // clearing the alarm here.
                case EHCP_EVENT.Tamper_Alarm:
                    return EventTypes.Tamper_Alarm;

                case EHCP_EVENT.
                    Tamper_Alarm_Reset:
                    return EventTypes.Tamper_Alarm_Reset;

                case EHCP_EVENT.Fire_Alarm:
                    return EventTypes.Fire_Alarm;

                case EHCP_EVENT.Fire_Alarm_Reset:
                    return EventTypes.Fire_Alarm_Reset;

                case EHCP_EVENT.Water_Leakage_Alarm:
                    return EventTypes.Water_Leakage_Alarm;

                case EHCP_EVENT.Water_Leakage_Alarm_Reset:
                    return EventTypes.Water_Leakage_Alarm_Reset;

                // Temperature alarms gain an _Alarm suffix on the API side; for example,
                // Extreme_Hot_Temperature becomes Extreme_Hot_Temperature_Alarm, while the
                // restored events keep their names.
                case EHCP_EVENT.Extreme_Hot_Temperature:
                    return EventTypes.Extreme_Hot_Temperature_Alarm;

                case EHCP_EVENT.Extreme_Hot_Temperature_Restored:
                    return EventTypes.Extreme_Hot_Temperature_Restored;

                case EHCP_EVENT.Extreme_Cold_Temperature:
                    return EventTypes.Extreme_Cold_Temperature_Alarm;

                case EHCP_EVENT.Extreme_Cold_Temperature_Restored:
                    return EventTypes.Extreme_Cold_Temperature_Restored;

                // Failures from the control panel and from the smart base station merge into one
                // type, as do their restores below, so the result does not say which unit lost
                // power.
                case EHCP_EVENT.Mains_Power_Failure_Control_Panel:

                case EHCP_EVENT.Mains_Power_Failure_SmartBase_Station:
                    return EventTypes.Mains_Power_Failure;

                case EHCP_EVENT.Mains_Power_Restored_Control_Panel:
                case EHCP_EVENT.Mains_Power_Restored_SmartBase_Station:
                    return EventTypes.Mains_Power_Restored;

                case EHCP_EVENT.Low_Battery:
                    return EventTypes.Low_Battery;

                case EHCP_EVENT.Low_Battery_Reset:
                    return EventTypes.Low_Battery_Reset;

                case EHCP_EVENT.Messages_Lost:
                    return EventTypes.Messages_Lost;

                case EHCP_EVENT.Supervision_Lost:
                    return EventTypes.Supervision_Lost;

                case EHCP_EVENT.Supervision_Restored:
                    return EventTypes.Supervision_Restored;

                // Software_Release is renamed to Software_Release_Information, while the
                // neighbouring update and download-result events keep their names.
                case EHCP_EVENT.Software_Release:
                    return EventTypes.Software_Release_Information;

                case EHCP_EVENT.Device_Software_Updated:
                    return EventTypes.Device_Software_Updated;

                case EHCP_EVENT.Control_Panel_File_Download_Result:
                    return EventTypes.Control_Panel_File_Download_Result;

                // Six ACU startup, restart and reset variants all report as a single
                // Device_Reset_Information type.
                case EHCP_EVENT.ACU_Software_Initialized:
                case EHCP_EVENT.ACU_Configuration_Updated:
                case EHCP_EVENT.ACU_User_Command_Software_Restart:
                case EHCP_EVENT.ACU_Periodical_System_Startup:
                case EHCP_EVENT.ACU_Software_Reset:
                case EHCP_EVENT.ACU_System_Reset:
                    return EventTypes.Device_Reset_Information;

                case EHCP_EVENT.Fall_Event_Possible_Fall:
                    return EventTypes.Possible_Fall_Alert;

                // From here, the activity events mostly change names; for example,
                // Absence_of_Presence_Event becomes No_Presence and Low_Detections_Event becomes
                // Low_Number_of_Detections. Editing these cases changes what the API consumer
                // receives.
                case EHCP_EVENT.Door_Left_Open_Event:
                    return EventTypes.Door_Left_Open;

                case EHCP_EVENT.Event_Out_of_Home:
                    return EventTypes.Out_of_Home_Alert;

                case EHCP_EVENT.Event_Back_to_Home:
                    return EventTypes.Back_At_Home_Alert;

                case EHCP_EVENT.Unexpected_Entry_or_Exit:
                    return EventTypes.Unexpected_Entry_or_Exit;

                case EHCP_EVENT.Unusual_Activity_Event:
                    return EventTypes.Unusual_Activity_Alert;

                case EHCP_EVENT.Absence_of_Presence_Event:
                    return EventTypes.No_Presence;

                case EHCP_EVENT.Low_Detections_Event:
                    return EventTypes.Low_Number_of_Detections;

                // General maps to Presence, not to any general-purpose type.
                case EHCP_EVENT.General:
                    return EventTypes.Presence;

                case EHCP_EVENT.Excessive_Detections_Event:
                    return EventTypes.Excessive_Number_of_Detections;

                case EHCP_EVENT.Absence_of_Activity_Event:
                    return EventTypes.No_Period_of_Sustained_Activity;

                case EHCP_EVENT.Low_Long_Inactivity_Event:
                    return EventTypes.Low_Number_of_Periods_of_Sustained_Activity;

                case EHCP_EVENT.Short_Active_Window_Event:
                    return EventTypes.Short_Total_Sustained_Activity_Duration;

                case EHCP_EVENT.Long_Active_Window_Event:
                    return EventTypes.Long_Total_Sustained_Activity_Duration;

                case EHCP_EVENT.Short_Duration_Event:
                    return EventTypes.Short_Duration_from_First_Detection_to_Last;

                // These names differ most from their sources: Bedridden_Event gives
                // Extreme_Inactivity, Person_Departure_Event gives Wandering, and
                // Long_Inactivity_Event gives Unexpected_Period_of_Sustained_Activity.
                case EHCP_EVENT.Bedridden_Event:
                    return EventTypes.Extreme_Inactivity;

                case EHCP_EVENT.Person_Departure_Event:
                    return EventTypes.Wandering;

                case EHCP_EVENT.Long_Inactivity_Event:
                    return EventTypes.Unexpected_Period_of_Sustained_Activity;

                case EHCP_EVENT.Excessive_Awakening_Inactivity_Event:
                    return EventTypes.Excessive_Number_of_Periods_of_Sustained_Activity;

                case EHCP_EVENT.User_Requested_Photos_Received:
                    return EventTypes.User_Requested_Photos_Received;

                case EHCP_EVENT.Automatic_Photos_Received:
                    return EventTypes.Automatic_Photos_Received;

                case EHCP_EVENT.Panel_Offline:
                    return EventTypes.Panel_Offline;

                case EHCP_EVENT.Panel_Online:
                    return EventTypes.Panel_Online;

                case EHCP_EVENT.Control_Panel_Configuration_Failed:
                    return EventTypes.Control_Panel_Configuration_Failed;

                case EHCP_EVENT.Configuration_Sent_To_Control_Panel:
                    return EventTypes.Configuration_Sent_To_Control_Panel;

                case EHCP_EVENT.Email_Notification_Failed:
                    return EventTypes.Email_Notification_Failed;

                case EHCP_EVENT.SMS_Notification_Failed:
                    return EventTypes.SMS_Notification_Failed;

                case EHCP_EVENT.User_Reported_Technical_Issue:
                    return EventTypes.User_Reported_Technical_Issue;

                case EHCP_EVENT.User_Reported_Sickness:
                    return EventTypes.User_Reported_Sickness;

                case EHCP_EVENT.User_Reported_A_Device_Issue:
                    return EventTypes.User_Reported_Device_Issue;

                // Cancel events map to the matching _Cancelled types. Cancel_extreme_cold is named
                // unlike its hot counterpart but still yields Extreme_Cold_Temperature_Cancelled.
                case EHCP_EVENT.Fire_Alarm_Cancelled:
                    return EventTypes.Fire_Alarm_Cancelled;

                case EHCP_EVENT.Extreme_Hot_Temperature_Alarm_Cancelled:
                    return EventTypes.Extreme_Hot_Temperature_Cancelled;

                case EHCP_EVENT.Cancel_extreme_cold:
                    return EventTypes.Extreme_Cold_Temperature_Cancelled;

                case EHCP_EVENT.Emergency_Panic_Alarm_Cancelled:
                    return EventTypes.Emergency_Panic_Alarm_Cancelled;

                case EHCP_EVENT.Fall_Alarm_Cancelled:
                    return EventTypes.Fall_Alarm_Cancelled;

                case EHCP_EVENT.Event_Missed_Reminder:
                    return EventTypes.Missed_Reminder;

                case EHCP_EVENT.Time_Zone_Not_Defined:
                    return EventTypes.Time_Zone_Not_Defined;

                case EHCP_EVENT.Time_Zone_Defined:
                    return EventTypes.Time_Zone_Defined;

                case EHCP_EVENT.Time_Zone_Changed:
                    return EventTypes.Time_Zone_Changed;

                // Panel_Battery_Low and Critical_Battery_84 both give Empty_Battery, a type
                // separate from Low_Battery above. Their two restore events likewise share
                // Battery_Restored.
                case EHCP_EVENT.Panel_Battery_Low:
                case EHCP_EVENT.Critical_Battery_84:
                    return EventTypes.Empty_Battery;

                case EHCP_EVENT.Battery_Restored:
                case EHCP_EVENT.Battery_Restored_85:
                    return EventTypes.Battery_Restored;

                case EHCP_EVENT.No_Activity_Event:
                    return EventTypes.No_Activity;

                case EHCP_EVENT.Activity_Resumed_Event:
                    return EventTypes.Activity_Resumed;

                // Fall_Event yields Fall_Alarm, whereas Fall_Event_Possible_Fall above yields
                // Possible_Fall_Alert, so the two stay distinct types.
                case EHCP_EVENT.Fall_Event:
                    return EventTypes.Fall_Alarm;

                case EHCP_EVENT.Not_Worn_Event:
                    return EventTypes.NotWorn;

                case EHCP_EVENT.MobilePhoneNumberProvisioningFail:
                    return EventTypes.MobilePhoneNumberProvisioningFail;

                // Gas events drop Leakage from their names: the alarm, reset and cancel events map
                // to Gas_Alarm, Gas_Alarm_Reset and Gas_Alarm_Cancelled.
                case EHCP_EVENT.Gas_Leakage_Alarm:
                    return EventTypes.Gas_Alarm;

                case EHCP_EVENT.Gas_Leakage_Alarm_Reset:
                    return EventTypes.Gas_Alarm_Reset;

                case EHCP_EVENT.Gas_Leakage_Alarm_Cancel:
                    return EventTypes.Gas_Alarm_Cancelled;

                // Paired-device and communication events switch to PascalCase type names without
                // underscores; for example, Paired_Device_Battery_Low becomes
                // PairedDeviceLowBattery, with the word order changed.
                case EHCP_EVENT.Paired_Device_Battery_Ok:
                    return EventTypes.PairedDeviceBatteryOk;

                case EHCP_EVENT.Paired_Device_Battery_Low:
                    return EventTypes.PairedDeviceLowBattery;

                case EHCP_EVENT.Paired_Device_Communication_Ok:
                    return EventTypes.PairedDeviceCommunicationOk;

                case EHCP_EVENT.Paired_Device_Communication_Lost:
                    return EventTypes.PairedDeviceCommunicationLost;

                case EHCP_EVENT.Communication_lost_with_monitoring_station:
                    return EventTypes.CommunicationLostWithMonitoringStation;

                case EHCP_EVENT.Communication_restored_with_monitoring_station:
                    return EventTypes.CommunicationRestoredWithMonitoringStation;

                case EHCP_EVENT.Panel_Heartbeat:
                    return EventTypes.PanelHeartbeat;

                // Wi-Fi link loss and restore at the smart base station become the generic
                // CommunicationLinkDown and CommunicationLinkRestored types.
                case EHCP_EVENT.Communication_lost_by_Smart_Base_Station_to_WiFi_AP:
                    return EventTypes.CommunicationLinkDown;

                case EHCP_EVENT.Communication_restored_by_Smart_Base_Station_to_WiFi_AP:
                    return EventTypes.CommunicationLinkRestored;

                // Any member without a case ends here, including undefined numeric values let
                // through by Enum.Parse. Each new EHCP_EVENT member therefore needs its own case,
                // or GetEventType throws for it.
                default:
                    throw new ArgumentOutOfRangeException("event not supported", $"EventType: {ehcpEvent}");
            }
        }
    }
}
