/*
 * Carries the position attached to an alert notification as three float properties backed by
 * private fields. Values are stored and returned exactly as given, with no range check, unit
 * conversion or rounding.
 */
using LORRITOR.Zeus.Core.Model;
using WeR.Infrastructure.Interfaces.Alerts;

namespace BL.Settings.Adl.Alerts
{
    public class NotificationLocation : INotificationLocation
    {
        private float longitude;

        public float Longitude 
        { 
            get { return longitude; } 
            set { longitude = value; } 
        }

        private float latitude;

        public float Latitude 
        { 
            get { return latitude; } 
            set { latitude = value; } 
        }

        private float horizontalAccuracy;

        /// <summary>
        /// Kept independent of Longitude and Latitude; setting one never changes the others.
        /// </summary>
        public float HorizontalAccuracy 
        { 
            get { return horizontalAccuracy; } 
            set { horizontalAccuracy = value; } 
        }
    }
}
