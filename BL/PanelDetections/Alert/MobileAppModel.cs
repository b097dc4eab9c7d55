using System;
using WeR.Infrastructure.Enums.Adl;
using WeR.Infrastructure.Interfaces.AdlEventModel;

namespace BL.PanelDetections.Alert
{
    /// <summary>
    /// Represents a message sent when paired device battery status is detected.
    /// </summary>
    [Serializable]
    public class EHCP_PAIRED_DEVICE_BATTERY_STATUS : EHCP_EVENT_MESSAGE, IEHCP_PAIRED_DEVICE_BATTERY_STATUS
    {
        /// <summary>
        /// Backing field is serialized with the object, since the class is marked Serializable;
        /// renaming it changes the serialized shape for any formatter that uses field names.
        /// </summary>
        BatteryStatusEnum mBatteryStatus;
        /// <inheritdoc />
        public BatteryStatusEnum BatteryStatus
        {
            get
            {
                return mBatteryStatus;
            }
            set
            {
                mBatteryStatus = value;
            }
        }
    }

    /// <summary>
    /// Represents a message with the result of the mobile BLE status.
    /// </summary>
    [Serializable]
    public class EHCP_MOBILE_BLE_STATUS_RESULT : EHCP_EVENT_MESSAGE, IEHCP_MOBILE_BLE_STATUS_RESULT
    {
        /// <summary>
        /// Holds whatever value is assigned, including integers outside the defined
        /// BluetoothStatusTypes members, because enum setters do no range check.
        /// </summary>
        BluetoothStatusTypes mBtStatusTypes;
        /// <inheritdoc />
        public BluetoothStatusTypes BleServicesStatus
        {
            get
            {
                return mBtStatusTypes;
            }
            set
            {
                mBtStatusTypes = value;
            }
        }
    }

    /// <summary>
    ///  Represents a message with the result of the mobile location status.
    /// </summary>
    [Serializable]
    public class EHCP_MOBILE_APPLICATION_LOCATION_SERVICES : EHCP_EVENT_MESSAGE, IEHCP_MOBILE_APPLICATION_LOCATION_SERVICES
    {
        /// <summary>
        /// Defaults to the enum's zero value until set, so an unset message is indistinguishable
        /// from one reporting that status.
        /// </summary>
        LocationStatusTypes mLocationStatusTypes;
        /// <inheritdoc />
        public LocationStatusTypes LocationsServicesStatus
        {
            get
            {
                return mLocationStatusTypes;
            }
            set
            {
                mLocationStatusTypes = value;
            }
        }
    }

    /// <summary>
    /// Represents a message sent when an EPA keep-alive result is received.
    /// </summary>
    [Serializable]
    public class EHCP_EPA_KEEP_ALIVE_RESULT : EHCP_EVENT_MESSAGE, IEHCP_EPA_KEEP_ALIVE
    {
        /// <summary>
        /// No kind is enforced here despite the Utc name; a value assigned from DateTime.Now keeps
        /// Kind Local, so convert before setting.
        /// </summary>
        DateTime mLastKeepAliveUtc;
        /// <inheritdoc />
        public DateTime LastKeepAliveUtc
        {
            get
            {
                return mLastKeepAliveUtc;
            }
            set
            {
                mLastKeepAliveUtc = value;
            }
        }
    }
}
