/*
 * Holds one alert-interval setting as a plain data object behind the IAlertIntervalConfig
 * interface: the vendor, service type, device type and EHCP_EVENT notification type it applies to,
 * plus an integer interval.
 */
using ServiceBroker.Helpers.LoggingMgmt;

namespace BL.Settings.Adl
{
    [ExceptionShield]
    public class AlertIntervalConfig : WeR.Infrastructure.Interfaces.Api.IAlertIntervalConfig
    {
        /// <summary>
        /// Each property reads and writes its private backing field directly with no validation, so
        /// zero or negative ids and intervals are stored as given.
        /// </summary>
        int mVendorId;
        public int VendorId
        {
            get
            {
                return mVendorId;
            }
            set
            {
                mVendorId = value;
            }
        }

        int mServiceType;
        public int ServiceType
        {
            get
            {
                return mServiceType;
            }
            set
            {
                mServiceType = value;
            }
        }

        WeR.Infrastructure.Enums.AdlEventModel.EHCP_EVENT mNotificationType;
        public WeR.Infrastructure.Enums.AdlEventModel.EHCP_EVENT NotificationType
        {
            get
            {
                return mNotificationType;
            }
            set
            {
                mNotificationType = value;
            }
        }

        int mDeviceType;
        public int DeviceType
        {
            get
            {
                return mDeviceType;
            }
            set
            {
                mDeviceType = value;
            }
        }

        /// <summary>
        /// This class attaches no unit to Interval; callers decide how to read it.
        /// </summary>
        int mInterval;
        public int Interval
        {
            get
            {
                return mInterval;
            }
            set
            {
                mInterval = value;
            }
        }
    }
}
