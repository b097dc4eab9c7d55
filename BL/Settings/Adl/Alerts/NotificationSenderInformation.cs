/*
 * Describes the sender of an alert notification through two string properties, each starting out
 * null until assigned.
 */
using LORRITOR.Zeus.Core.Model;
using WeR.Infrastructure.Interfaces.Alerts;

namespace BL.Settings.Adl.Alerts
{
    public class NotificationSenderInformation : INotificationSenderInformation
    {

        private string senderType;

        public string SenderType 
        { 
            get { return senderType; } 
            set { senderType = value; } 
        }

        private string id;

        /// <summary>
        /// Any string, including null or empty, is accepted unchanged.
        /// </summary>
        public string Id 
        { 
            get { return id; } 
            set { id = value; } 
        }
    }
}
