/*
 * Converts the infrastructure's dual-communication status into the uploader's own alarm-receiver
 * status enum, which has the same member names but its own numbers.
 */
using WeR.Infrastructure.Enums.AdlEventModel;

namespace LORRITOR.EventUploader.Formatters.Common.Model.Enums
{
    public static class AlarmReceiverEventReceivedStatusTypesExtensions
    {
        /// <summary>
        /// Each of the five known statuses maps to the member with the same name. Any other input,
        /// including an integer cast to an undefined value, falls through the switch and becomes
        /// Unknown.
        /// </summary>
        public static AlarmReceiverEventReceivedStatusTypes ToAlarmReceiverEventReceivedStatusTypes(this DualCommunicationStatusTypes value)
        {
            switch (value)
            {
                case DualCommunicationStatusTypes.ServerEvent:
                    return AlarmReceiverEventReceivedStatusTypes.ServerEvent;
                case DualCommunicationStatusTypes.Unknown:
                    return AlarmReceiverEventReceivedStatusTypes.Unknown;
                case DualCommunicationStatusTypes.NoDestination:
                    return AlarmReceiverEventReceivedStatusTypes.NoDestination;
                case DualCommunicationStatusTypes.NoACK:
                    return AlarmReceiverEventReceivedStatusTypes.NoACK;
                case DualCommunicationStatusTypes.ACK:
                    return AlarmReceiverEventReceivedStatusTypes.ACK;
            }

            return AlarmReceiverEventReceivedStatusTypes.Unknown;
        }
    }

    /// <summary>
    /// The numbers are set explicitly, from ServerEvent 0 to ACK 4, so Unknown is 1 rather than the
    /// default zero.
    /// </summary>
    public enum AlarmReceiverEventReceivedStatusTypes
    {
        ServerEvent = 0,
        Unknown = 1,
        NoDestination = 2,
        NoACK = 3,
        ACK = 4
    }
}
