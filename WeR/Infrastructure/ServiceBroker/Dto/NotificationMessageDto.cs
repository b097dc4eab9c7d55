/*
 * Carries one alert's group, subtype, time, device label, severity and message, plus three flags
 * that choose the SMS, email and push channels. The flags are independent, so any mix of channels
 * can be set.
 */
using System;
using WeR.Infrastructure.Enums.AdlEventModel;
using WeR.Infrastructure.Interfaces.AdlEventModel;

namespace WeR.Infrastructure.ServiceBroker.Dto
{
    /// <summary>
    /// An alert to notify about, with the channels it goes out on.
    /// </summary>
    public class NotificationMessageDto
    {
        public int CpId { get; set; }

        public eAlertGroupType AlrtGroupType { get; set; }

        public E_AlertType AlrtSubType { get; set; }

        public DateTime AlrtDateTime { get; set; }

        public string DeviceLabel { get; set; }

        public string Severity { get; set; }

        public string GenericParam { get; set; }

        public int AlertIdDb { get; set; }

        public IAlertMsg AlertMsg { get; set; }

        /// <summary>
        /// All three flags start as false, so a message whose flags are never set names no channel.
        /// </summary>
        public bool SmsNotification { get; set; }

        public bool EmailNotification { get; set; }

        public bool PushNotification { get; set; }
    }
}
